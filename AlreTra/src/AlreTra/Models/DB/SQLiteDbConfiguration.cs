using System.Data.Entity;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace AlreTra.Models.DB
{
    /// <summary>
    /// Registers the SQLite provider for DatabaseConnection. EF6 uses the single DbConfiguration
    /// found in the context's assembly, so a caller needs no startup call and no entityFramework
    /// config section; .NET does not read DbProviderFactories from config, hence the factories here.
    /// </summary>
    public class SQLiteDbConfiguration : DbConfiguration
    {
        public SQLiteDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", SQLiteProviderServicesShim.Instance);
            SetProviderServices("System.Data.SQLite.EF6", SQLiteProviderServicesShim.Instance);
        }
    }
}
