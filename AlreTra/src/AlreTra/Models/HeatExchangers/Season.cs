/*
 * Pairs an extract and a supply Direction, the two airstreams of one season.
 */
namespace AlreTra.Models.HeatExchangers
{
    public class Season
    {
        public Direction Extract { get; set; }
        public Direction Supply { get; set; }

        public Season(Direction extract, Direction supply)
        {
            Extract = extract;
            Supply = supply;
        }
    }
}
