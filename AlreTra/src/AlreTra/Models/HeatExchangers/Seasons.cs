/*
 * Holds optional winter and summer Season objects. Either one left out stays null.
 */
namespace AlreTra.Models.HeatExchangers
{
    public class Seasons
    {
        public Season Winter { get; set; }
        public Season Summer { get; set; }

        public Seasons(Season winter = null, Season summer = null)
        {
            Winter = winter;
            Summer = summer;
        }
    }
}
