// Stand-in for Microsoft SQL Server (see README): cuts a T-SQL batch into statements.
namespace SqlServerStandIn;

static class TSqlBatch
{
    public static IEnumerable<string> Split(string sql)
    {
        var current = new List<Token>();
        foreach (Token t in TSqlLexer.Tokenize(sql))
        {
            if (t.IsSym(";"))
            {
                if (current.Count > 0) yield return TSqlLexer.Write(current);
                current = new List<Token>();
            }
            else current.Add(t);
        }
        if (current.Count > 0) yield return TSqlLexer.Write(current);
    }
}
