namespace Constants
{
    public class ConsoleLog
    {
        public const string RemovingDone = "Removing\u00A0done";
        public const string UpdatingDone = "Updating\u00A0done";
        public const string Updating = "Updating\u00A0products";
        public const string BestLog = "Something\u00A0went\u00A0wrong";
        public const string Removing = "Removing\u00A0products";

        /// <summary>
        /// The {0} slot takes one argument through composite formatting such as string.Format.
        /// </summary>
        public const string RemovingItem = "removing\u00A0product:\u00A0{0}";
        public const string UpdatingItem = "Products\u00A0to\u00A0update:\u00A0{0}";
    }
}
