/*
 * Bundles a tech SKU string, a width and the winter and summer Seasons into one object set by its
 * constructor.
 */
namespace AlreTra.Models.HeatExchangers
{
    public class Input
    {
        public string TechSku { get; set; }
        public double Width { get; set; }
        public Seasons Seasons { get; set; }

        public Input(string techSku, double width, Seasons seasons)
        {
            TechSku = techSku;
            Width = width;
            Seasons = seasons;
        }
    }
}
