using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

namespace AlreTra.Models.DB
{
    /// <summary>
    /// System.Data.SQLite.EF6 1.0.115.5 builds its provider manifest with
    /// SQLiteConnection.ParseConnectionString(string, bool, bool), which System.Data.SQLite 2.0.4
    /// no longer has, so every query would fail with MissingMethodException. This wrapper builds
    /// the same internal SQLiteProviderManifest without running its constructor and hands the rest
    /// to the provider's own SQLiteProviderServices. It relies on internal names of
    /// System.Data.SQLite.EF6 1.0.115.5, so that version is pinned.
    /// </summary>
    public sealed class SQLiteProviderServicesShim : DbProviderServices
    {
        public static readonly SQLiteProviderServicesShim Instance = new SQLiteProviderServicesShim();

        private static readonly DbProviderServices Inner =
            (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
        private static readonly Type ManifestType =
            typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest", true);
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            object manifest = RuntimeHelpers.GetUninitializedObject(ManifestType);
            // What the manifest's base constructor call does: load the provider's own ProviderManifest.xml.
            var xml = (XmlReader)ManifestType.GetMethod("GetProviderManifest", Any | BindingFlags.Static).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Any | BindingFlags.Instance, null, new[] { typeof(XmlReader) }, null)
                .Invoke(manifest, new object[] { xml });
            // What its constructor body does, with the public overload that System.Data.SQLite 2.0.4 has.
            SortedList<string, string> options = SQLiteConnection.ParseConnectionString(null, manifestToken, false, true, false);
            ManifestType.GetMethod("SetFromOptions", Any | BindingFlags.Instance).Invoke(manifest, new object[] { options });
            return (DbProviderManifest)manifest;
        }

        protected override string GetDbProviderManifestToken(DbConnection connection) =>
            Inner.GetProviderManifestToken(connection);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            Inner.CreateCommandDefinition(providerManifest, commandTree);
    }
}
