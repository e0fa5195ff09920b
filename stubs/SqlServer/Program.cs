// Stand-in for Microsoft SQL Server (see README). Arguments: port, data folder, user, password.
namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
