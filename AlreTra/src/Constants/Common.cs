/*
 * Shared string constants for date formatting, axis and value keys, and the JSON media type.
 */
namespace Constants
{
    public class Common
    {
        public const string DateForm = "yyyy-MM-dd\u00A0HH:mm:ss";

        public const string AxisNameX = "x";
        public const string AxisNameY = "y";
        public const string V1 = "v1";
        private const string AC = "ac";
        private const string EC = "ec";
        private const string Both = "both";

        private const string Results = "results";

        private const string Up = "up";
        private const string Down = "down";

        public const string AppJson = "application/json";
        public const string Frequency50 = "50";
        public const string Values = "values";

    }
}
