/*
 * Configuration strings: API and database names, the names of environment variables to read,
 * swagger and route paths, and query-string pieces for a product search.
 */
namespace Constants
{
    public  class Settings
    {
        public const string ApiName = "Zernselector\u00A0API";
        /// <summary>
        /// These hold variable names, not the address or connection string themselves.
        /// </summary>
        public const string DllAdress = "ASPNETCORE_DLL_ADDRESS";
        public const string AspNetConnStr = "ASPNETCORE_CONNECTION_STRING";
        public const string Env = ".env";
        public const string SwaggerDIR = "/swagger/v1/swagger.json";

        public const string AkeneoName = "Akeneo";

        public const string KeyPath = "/lib/ERI_CEC_LICENSE_ERI_Stand_alone_.ceceri";

        /// <summary>
        /// JSON filter sent as the search query parameter: completeness equal to 100 in the
        /// ecommerce scope, and enabled equal to true.
        /// </summary>
        public const string AkeneoSearch = "?search={\"completeness\":[{\"operator\":\"=\",\"value\":100,\"scope\":\"ecommerce\"}],\"enabled\":[{\"operator\":\"=\",\"value\":true}]}";

        /// <summary>
        /// Search1 and Search2 are two halves of one filter, and the caller puts a value between
        /// them. Search1 + x + Search2 gives updated &gt; x plus the same completeness and enabled
        /// conditions.
        /// </summary>
        public const string Search1 = "?search={\"updated\":[{\"operator\":\">\",\"value\":\"";

        public const string Search2 = "\"}],\"completeness\":[{\"operator\":\"=\",\"value\":100,\"scope\":\"ecommerce\"}],\"enabled\":[{\"operator\":\"=\",\"value\":true}]}";

        public const string Response = "&limit=100&page=";

        public const string DownloadString = "https://sheets.googleapis.com/v4/spreadsheets/YOUR_SPREADSHEET_ID/values/Sheet1?key=YOUR_API_KEY";
        public const string BasicAuthentication = "BasicAuthentication";
        public const string SwaggerJsonDIR = "/swagger/v1/swagger.json";

        public const string DataBaseName = "DB";

        public const string SFP = "sfp";

        public const string Ebmpapst = "ebmpapst";

        public const string EbmpapstDIR = "/ebmpapst";

        public const string HeatexDIR = "/heatex";

        public const string SyncTime = "sync_time";

        public const string NrvuOnly = "NrvuOnly";

        public const string NrvuOnlySnake = "nrvu_only";

        public const string Next = "next";

    }
}
