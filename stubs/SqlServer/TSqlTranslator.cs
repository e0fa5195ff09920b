// Stand-in for Microsoft SQL Server (see README): rewrites one T-SQL statement into SQL that SQLite runs with
// the same meaning, for the T-SQL this application sends (TOP, OFFSET/FETCH, isnull, convert/cast, datepart,
// @@IDENTITY, + on strings, joins with deferred ON, CREATE TABLE with identity, SELECT INTO, datetime literals).
namespace SqlServerStandIn;

sealed class Translation
{
    public List<Token> Tokens;
    /// <summary>The select list of the outer SELECT (expression without alias, and the alias or null).</summary>
    public List<(List<Token> expr, string alias)> Items;
    /// <summary>Every "expr AS alias" of the statement's select lists, for typing columns read through derived tables.</summary>
    public Dictionary<string, List<Token>> Aliases = new Dictionary<string, List<Token>>(StringComparer.OrdinalIgnoreCase);
    public bool UsesCatalog;
    /// <summary>Target of an INSERT (for @@IDENTITY); Verb: first word (insert/update/delete count rows).</summary>
    public string InsertTable, Verb;
    public string Sql { get { return TSqlLexer.Write(Tokens); } }
}

static class TSqlTranslator
{
    static readonly string[] JoinWords = { "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER" };
    static readonly string[] ClauseEnd = { "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT", "LIMIT", "OFFSET", "FOR", "OPTION" };
    static readonly string[] SelectListEnd = ClauseEnd.Concat(new[] { "FROM", "INTO" }).ToArray();
    static readonly string[] StringFunctions = { "ltrim", "rtrim", "trim", "lower", "upper", "substring", "substr", "left", "right", "replace", "reverse", "newid", "quotename" };
    static readonly string[] NotAlias = { "END", "NULL", "ASC", "DESC", "FROM", "AS", "DISTINCT", "ALL", "SELECT", "AND", "OR", "NOT", "IS", "THEN", "ELSE", "WHEN", "LIKE", "IN" };

    static Token W(string s) { return new Token(Tok.Word, s); }
    static Token S(string s) { return new Token(Tok.Sym, s); }

    public static int Match(List<Token> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")") && --depth == 0) return i;
        }
        throw new SqlError("Incorrect syntax: missing ')'.", 102, 15);
    }

    /// <summary>varKind: 1 for a variable holding text, -1 for a number, 0 unknown; columnType: the declared type of a column name.</summary>
    public static Translation Translate(List<Token> source, Func<string, int> varKind, Func<string, string> columnType)
    {
        var t = new List<Token>(source);
        var tr = new Translation { Tokens = t, Verb = t[0].Text.ToLowerInvariant() };
        StripSchema(t);
        Statement(t, tr);
        for (int i = 0; i < t.Count; i++)
        {
            Token k = t[i];
            if (k.Kind == Tok.Str) { t[i] = new Token(Tok.Str, TSqlDates.NormaliseIfDate(k.Text)); continue; }
            if (k.Kind == Tok.Global)
            {
                // @@ROWCOUNT maps to changes(), which counts only rows changed by INSERT, UPDATE
                // or DELETE, while SQL Server also counts rows a SELECT returned. @@ERROR always
                // reads 0 here, while SQL Server gives the last statement's error number.
                string g = k.Text.ToUpperInvariant();
                if (g == "@@IDENTITY") { t[i] = W("tsql_identity"); t.InsertRange(i + 1, new[] { S("("), S(")") }); }
                else if (g == "@@ROWCOUNT") { t[i] = W("changes"); t.InsertRange(i + 1, new[] { S("("), S(")") }); }
                else if (g == "@@TRANCOUNT") { t[i] = W("tsql_trancount"); t.InsertRange(i + 1, new[] { S("("), S(")") }); }
                else if (g == "@@ERROR") t[i] = new Token(Tok.Num, "0");
                else if (g == "@@VERSION") t[i] = new Token(Tok.Str, "Microsoft SQL Server 2008 (stand-in on SQLite)");
                continue;
            }
            if (k.IsIdent && Catalog.IsSystemTable(k.Text)) tr.UsesCatalog = true;
            if (k.Kind != Tok.Word) continue;
            // The argument of SCOPE_IDENTITY and IDENT_CURRENT is removed, so IDENT_CURRENT
            // ignores its table name, while SQL Server returns the last identity of that table.
            bool call = i + 1 < t.Count && t[i + 1].IsSym("(");
            if (k.Is("CURRENT_TIMESTAMP")) { t[i] = W("getdate"); t.InsertRange(i + 1, new[] { S("("), S(")") }); }
            else if (!call) continue;
            else if (k.Is("ISNULL")) t[i] = W("ifnull");
            else if (k.Is("SCOPE_IDENTITY", "IDENT_CURRENT")) { t[i] = W("tsql_identity"); t.RemoveRange(i + 2, Match(t, i + 1) - i - 2); }
            else if (k.Is("DATEPART", "DATEADD", "DATEDIFF") && i + 2 < t.Count && t[i + 2].IsIdent) t[i + 2] = new Token(Tok.Str, t[i + 2].Text);
            else if (k.Is("CONVERT"))
            {
                int comma = i + 2, depth = 0;
                while (comma < t.Count && !(depth == 0 && t[comma].IsSym(",")))
                {
                    if (t[comma].IsSym("(")) depth++; else if (t[comma].IsSym(")")) depth--;
                    comma++;
                }
                string type = TSqlLexer.Write(t.GetRange(i + 2, comma - i - 2)).Replace(" ", "");
                t.RemoveRange(i + 2, comma - i - 2);
                t.Insert(i + 2, new Token(Tok.Str, type));
                t[i] = W("tsql_convert");
            }
            else if (k.Is("CAST"))
            {
                int close = Match(t, i + 1), depth = 0, asAt = -1;
                for (int j = i + 2; j < close; j++)
                {
                    if (t[j].IsSym("(")) depth++; else if (t[j].IsSym(")")) depth--;
                    else if (depth == 0 && t[j].Is("AS")) asAt = j;
                }
                if (asAt < 0) continue;
                string type = TSqlLexer.Write(t.GetRange(asAt + 1, close - asAt - 1)).Replace(" ", "");
                t.RemoveRange(asAt, close - asAt);
                t.InsertRange(i + 2, new[] { new Token(Tok.Str, type), S(",") });
                t[i] = W("tsql_convert");
            }
            else if (k.Is("WITH") && i + 2 < t.Count && t[i + 2].Is("NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "READUNCOMMITTED", "PAGLOCK", "XLOCK"))
            {
                // Table hints are removed with their parentheses and change nothing here, while
                // SQL Server applies them to locking.
                t.RemoveRange(i, Match(t, i + 1) - i + 1);
                i--;
            }
        }
        Joins(t);
        Top(t);
        OffsetFetch(t);
        Concatenation(t, varKind, columnType);
        for (int i = t.Count - 1; i >= 0; i--)
            if (t[i].Is("SELECT"))
                foreach ((List<Token> expr, string alias) in SelectItems(t, i, i == 0))
                    if (alias != null && !(expr.Count == 1 && expr[0].IsIdent && expr[0].Text.Equals(alias, StringComparison.OrdinalIgnoreCase)))
                        tr.Aliases[alias] = expr;
        if (t[0].Is("SELECT")) tr.Items = SelectItems(t, 0, false);
        return tr;
    }

    static void StripSchema(List<Token> t)
    {
        for (int i = 0; i + 2 < t.Count; i++)
            if (t[i].IsIdent && t[i].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 1].IsSym(".") && t[i + 2].IsIdent
                && (i == 0 || !t[i - 1].IsSym(".")))
                t.RemoveRange(i, 2);
            else if (t[i].IsIdent && t[i + 1].IsSym(".") && t[i + 2].IsSym(".") && i + 3 < t.Count && t[i + 3].IsIdent)
                t.RemoveRange(i, 3);
    }

    /// <summary>Rewrites that depend on the kind of statement.</summary>
    static void Statement(List<Token> t, Translation tr)
    {
        Token first = t[0];
        if (first.Is("TRUNCATE") && t.Count > 2 && t[1].Is("TABLE"))
        {
            // DELETE leaves the AUTOINCREMENT counter as it is, while SQL Server's TRUNCATE TABLE
            // restarts the identity at its seed.
            t[0] = W("DELETE"); t[1] = W("FROM");
            tr.Verb = "delete";
        }
        else if (first.Is("DELETE") && t.Count > 1 && !t[1].Is("FROM") && IndexAtTop(t, 1, "FROM") < 0) t.Insert(1, W("FROM"));
        else if (first.Is("INSERT"))
        {
            if (t.Count > 1 && !t[1].Is("INTO")) t.Insert(1, W("INTO"));
            if (t.Count > 2) tr.InsertTable = t[2].Text;
        }
        else if (first.Is("CREATE") && t.Count > 2 && t[1].Is("TABLE")) CreateTable(t);
        else if (first.Is("CREATE") && IndexAtTop(t, 0, "INDEX") > 0)
        {
            t.RemoveAll(k => k.Is("CLUSTERED", "NONCLUSTERED"));
            int with = IndexAtTop(t, 0, "WITH");
            if (with > 0) t.RemoveRange(with, t.Count - with);
            int on = t.FindLastIndex(k => k.Is("ON"));
            if (on > 0 && on + 2 == t.Count && t[on + 1].IsIdent && !t[on - 1].IsSym(")")) t.RemoveRange(on, 2);
            else if (on > 0 && on + 2 == t.Count && t[on - 1].IsSym(")")) t.RemoveRange(on, 2);
        }
        else if (first.Is("ALTER") && t.Count > 4 && t[1].Is("TABLE") && t[3].Is("ADD") && !t[4].Is("COLUMN", "CONSTRAINT", "PRIMARY", "UNIQUE"))
            t.Insert(4, W("COLUMN"));
        else if (first.Is("SELECT"))
        {
            int into = IndexAtTop(t, 1, "INTO"), from = IndexAtTop(t, 1, "FROM");
            if (into > 0 && (from < 0 || into < from) && into + 1 < t.Count)
            {
                Token table = t[into + 1];
                t.RemoveRange(into, 2);
                t.InsertRange(0, new[] { W("CREATE"), W("TABLE"), table, W("AS") });
                tr.Verb = "insert";
            }
        }
    }

    static int IndexAtTop(List<Token> t, int from, string word)
    {
        int depth = 0;
        for (int i = from; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && t[i].Is(word)) return i;
        }
        return -1;
    }

    /// <summary>Where the part of a statement from 'from' on ends: at the ')' that closes its group, or at a ';' or
    /// one of the words in stop outside parentheses; t.Count when none comes.</summary>
    static int EndOfClause(List<Token> t, int from, params string[] stop)
    {
        int depth = 0;
        for (int i = from; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) { if (depth == 0) return i; depth--; }
            else if (depth == 0 && (t[i].IsSym(";") || t[i].Is(stop))) return i;
        }
        return t.Count;
    }

    public static List<List<Token>> SplitTop(List<Token> t, int from, int to, string sep)
    {
        var parts = new List<List<Token>>();
        var cur = new List<Token>();
        int depth = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            if (depth == 0 && t[i].IsSym(sep)) { parts.Add(cur); cur = new List<Token>(); continue; }
            cur.Add(t[i]);
        }
        parts.Add(cur);
        return parts;
    }

    /// <summary>CREATE TABLE: identity(1,1) becomes INTEGER PRIMARY KEY AUTOINCREMENT (the key SQLite hands out as
    /// last_insert_rowid), declared types are kept (they type the result columns), text columns compare without
    /// case as under SQL Server's default collation; CLUSTERED, ON [PRIMARY], a trailing comma are dropped.</summary>
    static void CreateTable(List<Token> t)
    {
        int open = t.FindIndex(k => k.IsSym("("));
        if (open < 0) return;
        int close = Match(t, open);
        List<List<Token>> defs = SplitTop(t, open + 1, close, ",");
        defs.RemoveAll(d => d.Count == 0);
        string identity = null;
        var columns = new List<List<Token>>();
        var constraints = new List<List<Token>>();
        foreach (List<Token> d in defs)
        {
            if (d[0].Is("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK")) { constraints.Add(d); continue; }
            var col = new List<Token> { d[0] };
            int i = 1;
            string type = "";
            if (i < d.Count && d[i].IsIdent && !d[i].Is("IDENTITY", "NOT", "NULL", "PRIMARY", "DEFAULT", "CONSTRAINT"))
            {
                type = d[i++].Text;
                if (i < d.Count && d[i].IsSym("("))
                {
                    int c = Match(d, i);
                    string args = TSqlLexer.Write(d.GetRange(i + 1, c - i - 1)).Replace(" ", "");
                    if (!args.Equals("max", StringComparison.OrdinalIgnoreCase)) type += "(" + args + ")";
                    i = c + 1;
                }
            }
            bool isIdentity = false, text = type.IndexOf("char", StringComparison.OrdinalIgnoreCase) >= 0 || type.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0;
            var rest = new List<Token>();
            while (i < d.Count)
            {
                Token k = d[i];
                if (k.Is("IDENTITY"))
                {
                    isIdentity = true;
                    // The seed and increment of identity(seed, increment) are skipped, so keys
                    // start at 1 and step by 1, while SQL Server uses the given values.
                    i = i + 1 < d.Count && d[i + 1].IsSym("(") ? Match(d, i + 1) + 1 : i + 1;
                }
                else if (k.Is("CLUSTERED", "NONCLUSTERED", "ROWGUIDCOL")) i++;
                else if (k.Is("COLLATE")) i += 2;
                else if (k.Is("CONSTRAINT")) i += 2;
                else if (k.Is("PRIMARY") && isIdentity) i += 2;
                else if (k.Is("DEFAULT"))
                {
                    rest.Add(k);
                    i++;
                    if (i < d.Count && d[i].IsSym("(")) { int c = Match(d, i); rest.AddRange(d.GetRange(i, c - i + 1)); i = c + 1; }
                    else if (i + 1 < d.Count && d[i].Kind == Tok.Word && d[i + 1].IsSym("("))
                    {
                        int c = Match(d, i + 1);
                        rest.Add(S("(")); rest.AddRange(d.GetRange(i, c - i + 1)); rest.Add(S(")"));
                        i = c + 1;
                    }
                    else if (i + 1 < d.Count && d[i].IsSym("-")) { rest.Add(d[i]); rest.Add(d[i + 1]); i += 2; }
                    else if (i < d.Count) rest.Add(d[i++]);
                }
                else rest.Add(d[i++]);
            }
            if (isIdentity)
            {
                identity = d[0].Text;
                col.AddRange(new[] { W("INTEGER"), W("PRIMARY"), W("KEY"), W("AUTOINCREMENT") });
            }
            else if (type != "") col.Add(W(type));
            col.AddRange(rest);
            if (text) col.AddRange(new[] { W("COLLATE"), W("NOCASE") });
            columns.Add(col);
        }
        foreach (List<Token> c in constraints)
        {
            if (c[0].Is("CONSTRAINT")) c.RemoveRange(0, 2);
            c.RemoveAll(k => k.Is("CLUSTERED", "NONCLUSTERED"));
            int with = c.FindIndex(k => k.Is("WITH", "ON"));
            if (with > 0 && !(c[with].Is("ON") && with + 1 < c.Count && c[with + 1].Is("DELETE", "UPDATE"))) c.RemoveRange(with, c.Count - with);
            if (identity != null && c[0].Is("PRIMARY"))
            {
                bool onIdentity = c.Exists(k => k.IsIdent && k.Text.Equals(identity, StringComparison.OrdinalIgnoreCase));
                if (onIdentity) continue;
                // A primary key that leaves out the identity column becomes UNIQUE, which admits
                // NULLs, while SQL Server makes primary key columns NOT NULL.
                c.RemoveAt(1);
                c[0] = W("UNIQUE");
            }
            columns.Add(c);
        }
        var body = new List<Token>();
        foreach (List<Token> c in columns)
        {
            if (body.Count > 0) body.Add(S(","));
            body.AddRange(c);
        }
        t.RemoveRange(open + 1, t.Count - open - 1);
        t.AddRange(body);
        t.Add(S(")"));
    }

    /// <summary>A join whose ON comes after a further join (A RIGHT JOIN B LEFT JOIN C ON c1 ON c2) gets the
    /// parentheses SQLite needs: A RIGHT JOIN (B LEFT JOIN C ON c1) ON c2.</summary>
    static void Joins(List<Token> t)
    {
        for (int f = 0; f < t.Count; f++)
        {
            if (!t[f].Is("FROM")) continue;
            int end = EndOfClause(t, f + 1, ClauseEnd);
            var clause = t.GetRange(f + 1, end - f - 1);
            if (!clause.Exists(k => k.Is("JOIN"))) continue;
            var result = new List<Token>();
            bool nested = false;
            foreach (List<Token> part in SplitTop(clause, 0, clause.Count, ","))
            {
                if (result.Count > 0) result.Add(S(","));
                var p = new JoinParser(part);
                result.AddRange(p.Joined());
                nested |= p.Nested;
            }
            if (!nested) continue;
            t.RemoveRange(f + 1, end - f - 1);
            t.InsertRange(f + 1, result);
        }
    }

    sealed class JoinParser
    {
        readonly List<Token> t;
        int i;
        public bool Nested;
        public JoinParser(List<Token> tokens) { t = tokens; }

        bool AtJoin { get { return i < t.Count && t[i].Is(JoinWords); } }

        List<Token> Until(bool stopAtOn)
        {
            var r = new List<Token>();
            int depth = 0;
            while (i < t.Count)
            {
                if (depth == 0 && (t[i].Is(JoinWords) || stopAtOn && t[i].Is("ON"))) break;
                if (t[i].IsSym("(")) depth++; else if (t[i].IsSym(")")) depth--;
                r.Add(t[i++]);
            }
            return r;
        }

        List<Token> JoinType()
        {
            var r = new List<Token>();
            while (i < t.Count && !t[i].Is("JOIN")) r.Add(t[i++]);
            if (i < t.Count) r.Add(t[i++]);
            return r;
        }

        public List<Token> Joined()
        {
            List<Token> left = Until(true);
            while (AtJoin)
            {
                left.AddRange(JoinType());
                left.AddRange(Right());
                if (i < t.Count && t[i].Is("ON")) { left.Add(t[i++]); left.AddRange(Until(true)); }
            }
            left.AddRange(t.GetRange(i, t.Count - i));
            i = t.Count;
            return left;
        }

        List<Token> Right()
        {
            List<Token> r = Until(true);
            while (AtJoin)
            {
                List<Token> type = JoinType();
                List<Token> inner = Right();
                if (i < t.Count && t[i].Is("ON"))
                {
                    var n = new List<Token> { S("(") };
                    n.AddRange(r); n.AddRange(type); n.AddRange(inner);
                    n.Add(t[i++]); n.AddRange(Until(true)); n.Add(S(")"));
                    r = n;
                    Nested = true;
                }
                else { r.AddRange(type); r.AddRange(inner); }
            }
            return r;
        }
    }

    /// <summary>SELECT [DISTINCT] TOP n / TOP (n) ... becomes SELECT ... LIMIT n at the end of that SELECT,
    /// also inside derived tables and IN (...) subqueries.</summary>
    static void Top(List<Token> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("SELECT")) continue;
            int j = i + 1;
            if (j < t.Count && t[j].Is("DISTINCT", "ALL")) j++;
            if (j + 1 >= t.Count || !t[j].Is("TOP")) continue;
            int k = j + 1;
            List<Token> count;
            if (t[k].IsSym("(")) { int c = Match(t, k); count = t.GetRange(k, c - k + 1); k = c + 1; }
            else count = new List<Token> { t[k++] };
            // PERCENT and WITH TIES are dropped, so TOP 10 PERCENT gives ten rows and ties past
            // the limit are cut, while SQL Server returns that share of rows and every tied row.
            if (k < t.Count && t[k].Is("PERCENT")) k++;
            if (k + 1 < t.Count && t[k].Is("WITH") && t[k + 1].Is("TIES")) k += 2;
            t.RemoveRange(j, k - j);
            int end = EndOfClause(t, i + 1, "UNION", "EXCEPT", "INTERSECT");
            t.Insert(end, W("LIMIT"));
            t.InsertRange(end + 1, count);
        }
    }

    /// <summary>ORDER BY ... OFFSET x ROWS [FETCH NEXT y ROWS ONLY] becomes LIMIT y OFFSET x.</summary>
    static void OffsetFetch(List<Token> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("OFFSET")) continue;
            int rows = i + 1, depth = 0;
            while (rows < t.Count && !(depth == 0 && t[rows].Is("ROW", "ROWS")))
            {
                if (t[rows].IsSym("(")) depth++; else if (t[rows].IsSym(")")) depth--;
                rows++;
            }
            if (rows >= t.Count) continue;
            var offset = t.GetRange(i + 1, rows - i - 1);
            int end = rows + 1;
            var fetch = new List<Token> { new Token(Tok.Num, "-1") };
            if (end + 1 < t.Count && t[end].Is("FETCH") && t[end + 1].Is("NEXT", "FIRST"))
            {
                int r2 = end + 2;
                while (r2 < t.Count && !t[r2].Is("ROW", "ROWS")) r2++;
                fetch = t.GetRange(end + 2, r2 - end - 2);
                end = Math.Min(t.Count, r2 + 2);
            }
            t.RemoveRange(i, end - i);
            var limit = new List<Token> { W("LIMIT") };
            limit.AddRange(fetch);
            limit.Add(W("OFFSET"));
            limit.AddRange(offset);
            t.InsertRange(i, limit);
            i += limit.Count - 1;
        }
    }

    /// <summary>'+' is concatenation on SQL Server where a side is text and neither is a number: '||' for SQLite.</summary>
    static void Concatenation(List<Token> t, Func<string, int> varKind, Func<string, string> columnType)
    {
        for (int k = 1; k + 1 < t.Count; k++)
        {
            if (!t[k].IsSym("+")) continue;
            int left = LeftKind(t, k - 1, varKind, columnType), right = RightKind(t, k + 1, varKind, columnType);
            if ((left == Text || right == Text) && left != Number && right != Number) t[k] = S("||");
        }
    }

    const int Text = 1, Number = -1, Unknown = 0;

    static int TypeKind(string declared)
    {
        if (declared == null) return Unknown;
        return declared.IndexOf("char", StringComparison.OrdinalIgnoreCase) >= 0 || declared.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0 ? Text
            : declared.IndexOf("date", StringComparison.OrdinalIgnoreCase) >= 0 ? Unknown : Number;
    }

    static int GroupKind(List<Token> t, int open, int close)
    {
        int depth = 0;
        for (int j = open + 1; j < close; j++)
        {
            if (t[j].IsSym("(")) depth++; else if (t[j].IsSym(")")) depth--;
            else if (depth == 0 && (t[j].Kind == Tok.Str || t[j].IsSym("||"))) return Text;
        }
        return Unknown;
    }

    static int CallKind(List<Token> t, int name)
    {
        string f = t[name].Text.ToLowerInvariant();
        if (f == "tsql_convert") return name + 2 < t.Count && t[name + 2].Kind == Tok.Str ? TypeKind(t[name + 2].Text) : Unknown;
        if (Array.IndexOf(StringFunctions, f) >= 0) return Text;
        return Array.IndexOf(NumberFunctions, f) >= 0 ? Number : Unknown;
    }

    static readonly string[] NumberFunctions = { "count", "sum", "avg", "len", "year", "month", "day", "datepart", "datediff", "charindex", "patindex", "abs", "round", "floor", "ceiling", "tsql_identity" };

    static int LeftKind(List<Token> t, int e, Func<string, int> varKind, Func<string, string> columnType)
    {
        Token k = t[e];
        if (k.Kind == Tok.Str) return Text;
        if (k.Kind == Tok.Num) return Number;
        if (k.Kind == Tok.Var) return varKind(k.Text);
        if (k.IsIdent) return TypeKind(columnType(k.Text));
        if (!k.IsSym(")")) return Unknown;
        int depth = 0, open = e;
        for (; open >= 0; open--)
        {
            if (t[open].IsSym(")")) depth++;
            else if (t[open].IsSym("(") && --depth == 0) break;
        }
        if (open > 0 && t[open - 1].Kind == Tok.Word) return CallKind(t, open - 1);
        return open >= 0 ? GroupKind(t, open, e) : Unknown;
    }

    static int RightKind(List<Token> t, int s, Func<string, int> varKind, Func<string, string> columnType)
    {
        Token k = t[s];
        if (k.Kind == Tok.Str) return Text;
        if (k.Kind == Tok.Num) return Number;
        if (k.Kind == Tok.Var) return varKind(k.Text);
        if (k.IsSym("(")) return GroupKind(t, s, Match(t, s));
        if (k.Kind == Tok.Word && s + 1 < t.Count && t[s + 1].IsSym("(")) return CallKind(t, s);
        if (k.IsIdent && s + 2 < t.Count && t[s + 1].IsSym(".") && t[s + 2].IsIdent) return TypeKind(columnType(t[s + 2].Text));
        if (k.IsIdent) return TypeKind(columnType(k.Text));
        return Unknown;
    }

    /// <summary>The items of the outer select list; "alias = expr" items are rewritten to "expr AS alias".</summary>
    static List<(List<Token>, string)> SelectItems(List<Token> t, int select, bool rewrite)
    {
        int start = select + 1;
        if (start < t.Count && t[start].Is("DISTINCT", "ALL")) start++;
        int end = EndOfClause(t, start, SelectListEnd);
        var items = new List<(List<Token>, string)>();
        var rebuilt = new List<Token>();
        foreach (List<Token> item in SplitTop(t, start, end, ","))
        {
            if (item.Count == 0) continue;
            List<Token> expr = item;
            string alias = null;
            int n = item.Count;
            if (rewrite && n >= 3 && item[0].IsIdent && item[1].IsSym("=") && !item[0].Is(NotAlias))
            {
                alias = item[0].Text;
                expr = item.GetRange(2, n - 2);
                item.Clear();
                item.AddRange(expr);
                item.Add(W("AS"));
                item.Add(new Token(Tok.Name, alias));
            }
            else if (n >= 2 && item[n - 2].Is("AS")) { alias = item[n - 1].Text; expr = item.GetRange(0, n - 2); }
            else if (n >= 2 && (item[n - 1].IsIdent && !item[n - 1].Is(NotAlias) || item[n - 1].Kind == Tok.Str)
                && (item[n - 2].IsIdent && !item[n - 2].Is(NotAlias) || item[n - 2].IsSym(")") || item[n - 2].Kind == Tok.Str || item[n - 2].Kind == Tok.Num))
            { alias = item[n - 1].Text; expr = item.GetRange(0, n - 1); }
            items.Add((expr, alias));
            if (rebuilt.Count > 0) rebuilt.Add(S(","));
            rebuilt.AddRange(item);
        }
        if (rewrite)
        {
            t.RemoveRange(start, end - start);
            t.InsertRange(start, rebuilt);
        }
        return items;
    }
}
