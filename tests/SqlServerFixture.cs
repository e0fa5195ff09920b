using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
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

        public SqlServerFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "tuan.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string dll = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServerStandIn.dll");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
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
            SetAppSetting("ConnectionString", ConnectionString);
        }

        public string ConnectionString
        {
            get { return ConnectionStringWith(Password); }
        }

        public string ConnectionStringWith(string password)
        {
            return "server=127.0.0.1," + Port + ";database=" + Database + ";uid=" + User + ";pwd=" + password;
        }

        /// <summary>Sets an appSettings value for this run (TestSettings.Set).</summary>
        public static void SetAppSetting(string key, string value)
        {
            TestSettings.Set(key, value);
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
