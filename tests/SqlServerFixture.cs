using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The data tests that share one SQL Server stand-in.</summary>
    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }

    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer, built with the solution) on a free port with a fresh
    /// data folder, points appSettings "ConnectionString" (what Utils.tuanDataBase and DbHelperSQL read) at it,
    /// and stops it at the end.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        public const string User = "sa", Password = "Wire.2026", Database = "tuan";
        public readonly int Port;
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "tuan-sql-" + Guid.NewGuid().ToString("N"));
        readonly Process process;
        readonly Dictionary<string, bool> schemas = new Dictionary<string, bool>();

        public SqlServerFixture()
        {
            string dll = Path.Combine(TestSettings.Root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServerStandIn.dll");
            Port = LocalHttpServer.FreePort();
            ProcessStartInfo psi = new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" {1} \"{2}\" {3} {4}", dll, Port, DataFolder, User, Password));
            psi.UseShellExecute = false;
            process = Process.Start(psi);
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    break;
                }
                catch (SocketException)
                {
                    if (process.HasExited || i == 300) { Dispose(); throw new Exception("the SQL Server stand-in did not start: " + dll); }
                    Thread.Sleep(100);
                }
            }
            TestSettings.Set("ConnectionString", ConnectionString);
        }

        public string ConnectionString
        {
            get { return ConnectionStringWith(Password); }
        }

        public string ConnectionStringWith(string password)
        {
            return "server=127.0.0.1," + Port + ";database=" + Database + ";uid=" + User + ";pwd=" + password;
        }

        /// <summary>Points ConnectionString at the database of that name, loaded with db/db.sql through
        /// WebSiteHelper.Restore on first use; returns what Restore returned then.</summary>
        public bool UseSchema(string database)
        {
            TestSettings.Set("ConnectionString", ConnectionString.Replace("database=" + Database, "database=" + database));
            lock (schemas)
            {
                if (!schemas.ContainsKey(database))
                    schemas[database] = Utils.WebSiteHelper.Restore(File.ReadAllText(Path.Combine(TestSettings.Root, "Maticsoft.Web", "web", "db", "db.sql")));
                return schemas[database];
            }
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            if (!process.HasExited) process.Kill();
            process.WaitForExit(10000);
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }
    }
}
