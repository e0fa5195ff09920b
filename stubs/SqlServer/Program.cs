// Stand-in for Microsoft SQL Server (see README). Arguments: port, data folder, user, password.
// Listens on 127.0.0.1:port and serves each connection (TdsConnection) on its own thread.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine("usage: SqlServerStandIn PORT DATAFOLDER USER PASSWORD");
            return 2;
        }
        Directory.CreateDirectory(args[1]);
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new TdsConnection(client.GetStream(), args[1], args[2], args[3]).Run()) { IsBackground = true }.Start();
        }
    }
}
