/*
 * Season names as lowercase strings: winter, summer and both.
 */
namespace Constants
{
    public class Season
    {
        public const string Winter = "winter";

        public const string Summer = "summer";

        public const string Both = "both";
    }
}
