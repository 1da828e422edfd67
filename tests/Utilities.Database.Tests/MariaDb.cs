using System;
using System.IO;
using MySqlConnector;
using Xunit;

namespace Utilities.Database.Tests
{
    /// <summary>
    /// Points 002's settings ([Database] in an ini file) at the MariaDB test database. The server, database,
    /// user and password come from CYLANOR_DB_SERVER, CYLANOR_DB_NAME, CYLANOR_DB_USER, CYLANOR_DB_PASSWORD
    /// (defaults 127.0.0.1, cylanor_test, cylanor, cylanor).
    /// </summary>
    public sealed class MariaDb : IDisposable
    {
        public const string Db = "test";

        public ConnectionWithTransaction Con { get; }

        public MariaDb()
        {
            static string Env(string name, string dflt) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : dflt;
            string ini = Path.Combine(Path.GetTempPath(), "utilities-database-tests.ini");
            File.WriteAllLines(ini, new[]
            {
                "[sql.ini]", "Use=false",
                "[Database]",
                "Class=MySqlConnector.MySqlConnection",
                "ConnectionString=Server=${Server};Database=${DatabaseName};User ID=${User};Password=${Password}",
                "Server=" + Env("CYLANOR_DB_SERVER", "127.0.0.1"),
                "Name=" + Env("CYLANOR_DB_NAME", "cylanor_test"),
                "User=" + Env("CYLANOR_DB_USER", "cylanor"),
                "Password=" + Env("CYLANOR_DB_PASSWORD", "cylanor"),
            });
            Utilities.Settings.Parameters.Instance.IniFileName = ini;
            // fail here rather than in OpenAndCacheSchemaInfos' retry dialog when no server runs
            using (var probe = new MySqlConnection(Parameters.Instance.ConnectionString(Db)))
                probe.Open();
            Con = ConnectionWithTransaction.Create(Db, ConnectionWithTransactionFlags.Open);
        }

        public void Dispose() => Con.Dispose();
    }

    [CollectionDefinition("MariaDB")]
    public class MariaDbCollection : ICollectionFixture<MariaDb>
    {
    }
}
