// Stand-in for Microsoft SQL Server (see README): cuts a T-SQL batch into statements, with or without ';'
// between them, and reads IF ... [ELSE ...], BEGIN ... END blocks and CREATE PROCEDURE.
namespace SqlServerStandIn;

abstract class Stmt { }

sealed class SimpleStmt : Stmt
{
    public List<Token> Tokens;
    public SimpleStmt(List<Token> tokens) { Tokens = tokens; }
}

sealed class IfStmt : Stmt
{
    public List<Token> Condition;
    public Stmt Then, Else;
}

sealed class BlockStmt : Stmt
{
    public List<Stmt> Body = new List<Stmt>();
}

/// <summary>CREATE PROCEDURE takes the rest of its batch, as on SQL Server.</summary>
sealed class CreateProcStmt : Stmt
{
    public List<Token> Tokens;
}

sealed class TSqlBatch
{
    static readonly string[] StartWords =
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "SET", "DECLARE", "IF", "EXEC", "EXECUTE",
        "BEGIN", "END", "ELSE", "PRINT", "TRUNCATE", "USE", "RETURN", "WHILE", "COMMIT", "ROLLBACK", "GO"
    };

    readonly List<Token> t;
    int i;

    TSqlBatch(List<Token> tokens) { t = tokens; }

    public static List<Stmt> Parse(string sql)
    {
        var p = new TSqlBatch(TSqlLexer.Tokenize(sql));
        var list = new List<Stmt>();
        while (p.i < p.t.Count)
        {
            // GO is skipped as a separator here, while SQL Server itself rejects GO as a syntax
            // error, since only client tools split batches on it.
            if (p.t[p.i].IsSym(";") || p.t[p.i].Is("GO")) { p.i++; continue; }
            list.Add(p.Statement());
        }
        return list;
    }

    Stmt Statement()
    {
        while (i < t.Count && t[i].IsSym(";")) i++;
        if (i >= t.Count) throw new SqlError("Incorrect syntax near the end of the batch.", 102, 15);
        Token first = t[i];
        Token next = i + 1 < t.Count ? t[i + 1] : null;
        if (first.Is("IF"))
        {
            i++;
            var s = new IfStmt { Condition = Collect(true) };
            s.Then = Statement();
            int save = i;
            while (i < t.Count && t[i].IsSym(";")) i++;
            if (i < t.Count && t[i].Is("ELSE")) { i++; s.Else = Statement(); }
            else i = save;
            return s;
        }
        if (first.Is("BEGIN") && (next == null || !next.Is("TRAN", "TRANSACTION", "DISTRIBUTED")))
        {
            i++;
            var b = new BlockStmt();
            while (i < t.Count && !t[i].Is("END"))
            {
                if (t[i].IsSym(";")) { i++; continue; }
                b.Body.Add(Statement());
            }
            if (i >= t.Count) throw new SqlError("Incorrect syntax near the end of the batch: BEGIN without END.", 102, 15);
            i++;
            return b;
        }
        if (first.Is("CREATE", "ALTER") && next != null && (next.Is("PROC", "PROCEDURE")
            || next.Is("OR") && i + 3 < t.Count && t[i + 3].Is("PROC", "PROCEDURE")))
        {
            var c = new CreateProcStmt { Tokens = t.GetRange(i, t.Count - i) };
            i = t.Count;
            return c;
        }
        // WHILE always raises error 50000 in this stub, unlike SQL Server, which runs WHILE loops.
        if (first.Is("WHILE")) throw new SqlError("WHILE is not supported by this server.", 50000);
        return new SimpleStmt(Collect(false));
    }

    /// <summary>The tokens of one plain statement (or an IF condition) up to ';' or the first word that starts
    /// another statement at the outer level.</summary>
    List<Token> Collect(bool condition)
    {
        var s = new List<Token>();
        int depth = 0, cases = 0;
        bool seenSet = false, seenSource = false;
        while (i < t.Count)
        {
            Token tok = t[i];
            if (depth == 0 && cases == 0 && (s.Count > 0 || condition))
            {
                if (tok.IsSym(";")) break;
                if (StartsStatement(tok, s, seenSet, seenSource, condition)) break;
            }
            if (tok.IsSym("(")) depth++;
            else if (tok.IsSym(")")) depth--;
            else if (tok.Is("CASE")) cases++;
            else if (tok.Is("END") && cases > 0) cases--;
            if (depth == 0)
            {
                if (tok.Is("SET")) seenSet = true;
                if (tok.Is("SELECT", "VALUES", "EXEC", "EXECUTE", "DEFAULT") || s.Count > 0 && s[0].Is("WITH") && tok.Is("INSERT", "UPDATE", "DELETE")) seenSource = true;
            }
            s.Add(tok);
            i++;
        }
        if (s.Count == 0) throw new SqlError("Incorrect syntax near '" + (i < t.Count ? t[i].ToString() : "") + "'.", 102, 15);
        return s;
    }

    static bool StartsStatement(Token tok, List<Token> s, bool seenSet, bool seenSource, bool condition)
    {
        if (!tok.Is(StartWords)) return false;
        Token first = s.Count > 0 ? s[0] : null, prev = s.Count > 0 ? s[s.Count - 1] : null;
        if (condition) return !(tok.Is("SELECT") && prev != null && prev.Is("UNION", "ALL", "EXCEPT", "INTERSECT"));
        if (first.Is("WITH") && !seenSource && tok.Is("SELECT", "INSERT", "UPDATE", "DELETE")) return false;
        if (tok.Is("SELECT"))
            return !(prev.Is("UNION", "ALL", "EXCEPT", "INTERSECT", "AS") || first.Is("INSERT") && !seenSource);
        if (tok.Is("EXEC", "EXECUTE")) return !(first.Is("INSERT") && !seenSource);
        if (tok.Is("SET")) return !(first.Is("UPDATE") && !seenSet || prev.Is("DELETE", "UPDATE"));
        if (tok.Is("DELETE", "UPDATE")) return !prev.Is("ON");
        if (tok.Is("IF")) return !prev.Is("TABLE", "PROCEDURE", "PROC", "VIEW", "INDEX");
        return true;
    }
}
