// Stand-in for Microsoft SQL Server (see README): the engine side of one connection. Runs T-SQL batches
// on SQLite (one file a database name in the data folder) after TSqlTranslator has rewritten each statement;
// runs DECLARE/SET/IF/BEGIN..END/EXEC itself, keeps procedures made by CREATE PROCEDURE and runs them.
using System.Globalization;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class Session : ISession
{
    /// <summary>The variables and SET options of one batch or procedure call.</summary>
    sealed class Scope
    {
        public Dictionary<string, SqlParam> Vars = new Dictionary<string, SqlParam>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, ResultColumn> Types = new Dictionary<string, ResultColumn>(StringComparer.OrdinalIgnoreCase);
        public bool NoCount, Returned;
    }

    readonly string dataFolder;
    SqliteConnection connection;
    Catalog catalog;
    bool inTransaction, noCount;

    /// <summary>The key of the last row inserted in a table with an identity column (@@IDENTITY, SCOPE_IDENTITY()).</summary>
    internal object LastIdentity = DBNull.Value;

    public Session(string dataFolder, string database)
    {
        this.dataFolder = dataFolder;
        Directory.CreateDirectory(dataFolder);
        Use(string.IsNullOrEmpty(database) ? "master" : database);
    }

    public string Database { get; private set; }
    public bool InTransaction { get { return inTransaction; } }

    public void Use(string database)
    {
        if (database.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || database.StartsWith('.'))
            throw new SqlError("Database '" + database + "' does not exist. Make sure that the name is entered correctly.", 911);
        // Switching database rolls back an open transaction. SQL Server keeps the transaction open
        // across USE.
        if (inTransaction) Rollback();
        connection?.Dispose();
        connection = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = Path.Combine(dataFolder, database.ToLowerInvariant() + ".db"),
            Mode = SqliteOpenMode.ReadWriteCreate,
            Pooling = false,
            DefaultTimeout = 30
        }.ToString());
        connection.Open();
        TSqlFunctions.Register(connection, this);
        Exec("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000;");
        catalog = new Catalog(connection);
        Database = database;
    }

    /// <summary>OBJECT_ID(name): the id sysobjects gives a table or procedure, NULL when there is none.</summary>
    internal object ObjectId(string name)
    {
        if (name == null) return null;
        name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
        Catalog.Table t = catalog.Find(name);
        if (t != null) return t.Id;
        return catalog.LoadProcedure(name) != null ? (object)(long)(name.ToLowerInvariant().GetHashCode() & 0x7fffffff) : null;
    }

    void Exec(string sql)
    {
        using SqliteCommand cmd = connection.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    public IEnumerable<StatementResult> Execute(string sql, IList<SqlParam> parameters)
    {
        var scope = new Scope { NoCount = noCount };
        if (parameters != null)
            foreach (SqlParam p in parameters) Declare(scope, p.Name, p.Value, new ResultColumn { Type = p.Type });
        using (IEnumerator<StatementResult> e = Run(TSqlBatch.Parse(sql), scope).GetEnumerator())
            while (true)
            {
                StatementResult r;
                try
                {
                    if (!e.MoveNext()) break;
                    r = e.Current;
                }
                catch (Exception x) when (!(x is SqlError))
                {
                    throw new SqlError(x.Message);
                }
                yield return r;
            }
        noCount = scope.NoCount;
    }

    public IEnumerable<StatementResult> ExecuteProcedure(string name, IList<SqlParam> parameters)
    {
        var args = new List<(string, object)>();
        foreach (SqlParam p in parameters ?? new List<SqlParam>()) args.Add((p.Name, p.Value));
        return Call(name, args);
    }

    static void Declare(Scope scope, string name, object value, ResultColumn type)
    {
        name = (name ?? "").Trim();
        if (!name.StartsWith('@')) name = "@" + name;
        scope.Vars[name] = new SqlParam { Name = name, Value = value ?? DBNull.Value, Type = type.Type };
        scope.Types[name] = type;
    }

    IEnumerable<StatementResult> Run(List<Stmt> statements, Scope scope)
    {
        foreach (Stmt s in statements)
        {
            if (scope.Returned) yield break;
            foreach (StatementResult r in Run(s, scope)) yield return r;
        }
    }

    IEnumerable<StatementResult> Run(Stmt s, Scope scope)
    {
        switch (s)
        {
            case IfStmt c:
                var test = new List<Token> { new Token(Tok.Word, "CASE"), new Token(Tok.Word, "WHEN") };
                test.AddRange(c.Condition);
                test.AddRange(TSqlLexer.Tokenize("THEN 1 ELSE 0 END"));
                Stmt branch = Convert.ToInt32(Eval(test, scope)) == 1 ? c.Then : c.Else;
                return branch == null ? Enumerable.Empty<StatementResult>() : Run(branch, scope);
            case BlockStmt b:
                return Run(b.Body, scope);
            case CreateProcStmt p:
                CreateProcedure(p.Tokens);
                return Enumerable.Empty<StatementResult>();
            default:
                return Simple(((SimpleStmt)s).Tokens, scope);
        }
    }

    IEnumerable<StatementResult> Simple(List<Token> t, Scope scope)
    {
        Token first = t[0], second = t.Count > 1 ? t[1] : null;
        if (first.Is("DECLARE"))
        {
            foreach (List<Token> part in Split(t, 1, ","))
            {
                int eq = part.FindIndex(k => k.IsSym("="));
                int typeStart = part.Count > 1 && part[1].Is("AS") ? 2 : 1;
                string type = TSqlLexer.Write(part.GetRange(typeStart, (eq < 0 ? part.Count : eq) - typeStart)).Replace(" ", "");
                ResultColumn rc = TSqlTypes.FromDeclared(type);
                Declare(scope, part[0].Text, eq < 0 ? DBNull.Value : TSqlTypes.Convert(Eval(part.GetRange(eq + 1, part.Count - eq - 1), scope), rc), rc);
            }
        }
        else if (first.Is("SET") && second != null && second.Kind == Tok.Var)
        {
            if (!scope.Vars.TryGetValue(second.Text, out SqlParam v))
                throw new SqlError("Must declare the scalar variable \"" + second.Text + "\".", 137, 15);
            int eq = t.FindIndex(k => k.IsSym("="));
            v.Value = TSqlTypes.Convert(Eval(t.GetRange(eq + 1, t.Count - eq - 1), scope), scope.Types[second.Text]);
        }
        else if (first.Is("SET"))
        {
            // Only NOCOUNT is honoured here. Every other SET option is accepted and has no effect,
            // unlike SQL Server.
            if (second != null && second.Is("NOCOUNT")) scope.NoCount = t.Count > 2 && t[2].Is("ON");
        }
        else if (first.Is("EXEC", "EXECUTE")) return Exec(t, scope);
        else if (first.Is("BEGIN") && second != null && second.Is("TRAN", "TRANSACTION")) Begin();
        else if (first.Is("COMMIT")) Commit();
        else if (first.Is("ROLLBACK")) Rollback();
        else if (first.Is("USE") && second != null) Use(second.Text);
        else if (first.Is("RETURN")) scope.Returned = true;
        else if (first.Is("PRINT", "GO", "SAVE")) { }
        else if (first.Is("DROP") && second != null && second.Is("PROC", "PROCEDURE"))
        {
            bool ifExists = t.Count > 3 && t[2].Is("IF") && t[3].Is("EXISTS");
            string name = t[t.Count - 1].Text;
            if (!catalog.DropProcedure(name) && !ifExists)
                throw new SqlError("Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.", 3701);
        }
        else
        {
            StatementResult r = RunSql(t, scope);
            if (r != null) return new[] { r };
        }
        return Enumerable.Empty<StatementResult>();
    }

    static List<List<Token>> Split(List<Token> t, int from, string sep)
    {
        List<List<Token>> parts = TSqlTranslator.SplitTop(t, from, t.Count, sep);
        parts.RemoveAll(p => p.Count == 0);
        return parts;
    }

    /// <summary>The value of an expression, through SQLite as SELECT expr.</summary>
    object Eval(List<Token> expr, Scope scope)
    {
        if (expr.Count == 1 && expr[0].Kind == Tok.Var)
            return scope.Vars.TryGetValue(expr[0].Text, out SqlParam v) ? v.Value
                : throw new SqlError("Must declare the scalar variable \"" + expr[0].Text + "\".", 137, 15);
        var t = new List<Token> { new Token(Tok.Word, "SELECT") };
        t.AddRange(expr);
        StatementResult r = RunSql(t, scope);
        return r.Rows.Count == 0 ? DBNull.Value : r.Rows[0][0];
    }

    /// <summary>EXEC (string), EXEC sp_executesql, EXEC procedure [@p =] value, ...</summary>
    IEnumerable<StatementResult> Exec(List<Token> t, Scope scope)
    {
        if (t[1].IsSym("("))
        {
            string sql = Convert.ToString(Eval(t.GetRange(2, TSqlTranslator.Match(t, 1) - 2), scope), CultureInfo.InvariantCulture);
            return Nested(sql, new List<SqlParam>(), scope);
        }
        int at = 1;
        // The "@rc =" of EXEC @rc = proc is stepped over, and @rc is never assigned. SQL Server
        // would set it to the procedure's return status.
        if (t[at].Kind == Tok.Var && at + 1 < t.Count && t[at + 1].IsSym("=")) at += 2;
        string name = t[at].Text;
        while (at + 2 < t.Count && t[at + 1].IsSym(".")) { at += 2; name = t[at].Text; }
        var args = new List<(string, object)>();
        foreach (List<Token> a in Split(t, at + 1, ","))
        {
            List<Token> value = a;
            string pname = null;
            if (a.Count > 2 && a[0].Kind == Tok.Var && a[1].IsSym("=")) { pname = a[0].Text; value = a.GetRange(2, a.Count - 2); }
            // OUTPUT is dropped and the argument is passed by value. The procedure's final value
            // is never copied back to the caller's variable, as SQL Server would do.
            if (value.Count > 1 && value[value.Count - 1].Is("OUTPUT", "OUT")) value = value.GetRange(0, value.Count - 1);
            args.Add((pname, value.Count == 1 && value[0].Is("DEFAULT") ? null : Eval(value, scope)));
        }
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var ps = new List<SqlParam>();
            // The second argument, the parameter definition string, is skipped. Each parameter
            // takes its type from its runtime value rather than from the declared types, as SQL
            // Server would use.
            for (int i = 2; i < args.Count; i++)
                ps.Add(new SqlParam { Name = args[i].Item1, Value = args[i].Item2, Type = TypeOfValue(args[i].Item2) });
            return Nested(Convert.ToString(args[0].Item2, CultureInfo.InvariantCulture), ps, scope);
        }
        return Call(name, args);
    }

    IEnumerable<StatementResult> Nested(string sql, List<SqlParam> ps, Scope outer)
    {
        bool saved = noCount;
        noCount = outer.NoCount;
        try { foreach (StatementResult r in Execute(sql, ps)) yield return r; }
        finally { noCount = saved; }
    }

    static SqlType TypeOfValue(object v)
    {
        switch (v)
        {
            case long: case int: return SqlType.Int;
            case decimal: return SqlType.Decimal;
            case double: return SqlType.Float;
            case DateTime: return SqlType.DateTime;
            case bool: return SqlType.Bit;
            default: return SqlType.NVarChar;
        }
    }

    void CreateProcedure(List<Token> t)
    {
        int at = t[1].Is("OR") ? 3 : 1;
        bool replace = t[0].Is("ALTER") || at == 3;
        int nameAt = at + 1;
        while (nameAt + 2 < t.Count && t[nameAt + 1].IsSym(".")) nameAt += 2;
        if (t[0].Is("ALTER") && catalog.LoadProcedure(t[nameAt].Text) == null)
            throw new SqlError("Could not find stored procedure '" + t[nameAt].Text + "'.", 2812);
        catalog.SaveProcedure(t[nameAt].Text, TSqlLexer.Write(t.GetRange(nameAt + 1, t.Count - nameAt - 1)), replace);
    }

    /// <summary>Runs a kept procedure: its parameters bound by name (any case) or position, then its body.</summary>
    IEnumerable<StatementResult> Call(string name, List<(string name, object value)> args)
    {
        name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
        string definition = catalog.LoadProcedure(name);
        if (definition == null) throw new SqlError("Could not find stored procedure '" + name + "'.", 2812);
        List<Token> t = TSqlLexer.Tokenize(definition);
        int asAt = -1, depth = 0;
        for (int i = 0; i < t.Count && asAt < 0; i++)
        {
            if (t[i].IsSym("(")) depth++; else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && t[i].Is("AS")) asAt = i;
        }
        if (asAt < 0) throw new SqlError("Incorrect syntax in procedure '" + name + "'.", 102, 15);
        var header = t.GetRange(0, asAt);
        if (header.Count > 0 && header[0].IsSym("(")) header = header.GetRange(1, header.Count - 2);
        var scope = new Scope { NoCount = noCount };
        int position = 0;
        foreach (List<Token> p in Split(header, 0, ","))
        {
            string pname = p[0].Text;
            int eq = p.FindIndex(k => k.IsSym("="));
            int end = eq >= 0 ? eq : p.Count;
            while (end > 1 && p[end - 1].Is("OUTPUT", "OUT", "READONLY")) end--;
            ResultColumn type = TSqlTypes.FromDeclared(TSqlLexer.Write(p.GetRange(1, end - 1)).Replace(" ", ""));
            // A named argument that matches no parameter is silently ignored, where SQL Server
            // raises an error.
            int found = args.FindIndex(a => a.name != null && string.Equals(a.name.Trim().TrimStart('@'), pname.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
            if (found < 0 && position < args.Count && args[position].name == null) found = position;
            position++;
            object value;
            if (found >= 0 && args[found].value != null) value = args[found].value;
            else if (eq >= 0) value = Eval(p.GetRange(eq + 1, p.Count - eq - 1).FindAll(k => !k.Is("OUTPUT", "OUT", "READONLY")), scope);
            else throw new SqlError("Procedure or function '" + name + "' expects parameter '" + pname + "', which was not supplied.", 201);
            Declare(scope, pname, TSqlTypes.Convert(value, type), type);
        }
        var body = TSqlBatch.Parse(TSqlLexer.Write(t.GetRange(asAt + 1, t.Count - asAt - 1)));
        return Run(body, scope);
    }

    /// <summary>Translates one statement, runs it on SQLite and reads its rows with SQL Server types.</summary>
    StatementResult RunSql(List<Token> source, Scope scope)
    {
        catalog.Refresh();
        Translation tr = TSqlTranslator.Translate(source,
            v => !scope.Vars.TryGetValue(v, out SqlParam p) || p.Type == SqlType.DateTime ? 0
                : p.Type == SqlType.NVarChar || p.Type == SqlType.NText || p.Type == SqlType.UniqueIdentifier ? 1 : -1,
            catalog.ColumnType);
        if (tr.UsesCatalog) catalog.FillSystemTables();
        sqlite3 db = connection.Handle;
        string sql = tr.Sql;
        if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string _) != raw.SQLITE_OK) throw Error(db);
        if (stmt == null || stmt.IsInvalid) return null;
        try
        {
            int n = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= n; i++)
            {
                string pname = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (pname == null || !scope.Vars.TryGetValue(pname, out SqlParam p))
                    throw new SqlError("Must declare the scalar variable \"" + pname + "\".", 137, 15);
                Bind(stmt, i, p.Value);
            }
            int cols = raw.sqlite3_column_count(stmt);
            var rows = new List<object[]>();
            int rc;
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[cols];
                for (int i = 0; i < cols; i++) row[i] = Value(stmt, i);
                rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw Error(db);
            if (cols == 0)
            {
                if (tr.Verb != "insert" && tr.Verb != "update" && tr.Verb != "delete") return null;
                int changes = raw.sqlite3_changes(db);
                if (tr.Tokens[0].Is("CREATE"))
                {
                    catalog.Refresh();
                    changes = Convert.ToInt32(Eval(TSqlLexer.Tokenize("count(*) from [" + tr.Tokens[2].Text + "]"), scope));
                }
                if (tr.InsertTable != null)
                {
                    Catalog.Table table = catalog.Find(tr.InsertTable);
                    // @@IDENTITY and SCOPE_IDENTITY() share this one value. SQL Server keeps them
                    // apart when a trigger inserts into another table.
                    if (table != null && changes > 0) LastIdentity = table.HasIdentity ? (object)(decimal)raw.sqlite3_last_insert_rowid(db) : DBNull.Value;
                }
                return scope.NoCount ? null : new StatementResult { RowsAffected = changes };
            }
            var result = new StatementResult { Columns = new List<ResultColumn>(), Rows = rows };
            statementTables = new List<Catalog.Table>();
            foreach (Token k in tr.Tokens)
            {
                Catalog.Table table = k.IsIdent ? catalog.Find(k.Text) : null;
                if (table != null && !statementTables.Contains(table)) statementTables.Add(table);
            }
            bool byIndex = tr.Items != null && tr.Items.Count == cols && !tr.Items.Exists(it => it.expr[it.expr.Count - 1].IsSym("*"));
            for (int i = 0; i < cols; i++)
            {
                string declared = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                ResultColumn c = declared != null ? TSqlTypes.FromDeclared(declared)
                    : (byIndex ? Infer(tr.Items[i].expr, scope, tr.Aliases, 0) : null) ?? TSqlTypes.FromValues(rows, i);
                c.Name = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                int colon = c.Name.LastIndexOf(':');
                if (colon > 0 && int.TryParse(c.Name.Substring(colon + 1), out int _) && result.Columns.Exists(o => o.Name == c.Name.Substring(0, colon)))
                    c.Name = c.Name.Substring(0, colon);
                if (byIndex && tr.Items[i].alias == null && !IsColumnReference(tr.Items[i].expr)) c.Name = "";
                result.Columns.Add(c);
            }
            foreach (object[] row in rows)
                for (int i = 0; i < cols; i++) row[i] = TSqlTypes.Convert(row[i], result.Columns[i]);
            return result;
        }
        finally
        {
            raw.sqlite3_finalize(stmt);
        }
    }

    static bool IsColumnReference(List<Token> e)
    {
        return e.Count == 1 && e[0].IsIdent || e.Count == 3 && e[0].IsIdent && e[1].IsSym(".") && e[2].IsIdent;
    }

    /// <summary>SQLite's message as SQL Server words the common ones.</summary>
    static SqlError Error(sqlite3 db)
    {
        string m = raw.sqlite3_errmsg(db).utf8_to_string();
        if (m.StartsWith("no such table: ")) return new SqlError("Invalid object name '" + m.Substring(15) + "'.", 208);
        if (m.StartsWith("no such column: ")) return new SqlError("Invalid column name '" + m.Substring(16) + "'.", 207);
        if (m.StartsWith("UNIQUE constraint failed")) return new SqlError("Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key (" + m.Substring(25) + ").", 2627, 14);
        if (m.StartsWith("NOT NULL constraint failed: ")) return new SqlError("Cannot insert the value NULL into column '" + m.Substring(28) + "'; column does not allow nulls.", 515);
        if (m.EndsWith(" already exists") && m.StartsWith("table ")) return new SqlError("There is already an object named '" + m.Substring(6, m.Length - 21) + "' in the database.", 2714);
        if (m.Contains("syntax error")) return new SqlError("Incorrect syntax: " + m, 102, 15);
        return new SqlError(m);
    }

    /// <summary>The SQL Server type of a computed column, from the expression and the declared column types.</summary>
    ResultColumn Infer(List<Token> e, Scope scope, Dictionary<string, List<Token>> aliases, int level)
    {
        if (level > 20) return null;
        while (e.Count >= 2 && e[0].IsSym("(") && TSqlTranslator.Match(e, 0) == e.Count - 1) e = e.GetRange(1, e.Count - 2);
        if (e.Count == 0) return null;
        if (e.Count == 1)
        {
            Token k = e[0];
            switch (k.Kind)
            {
                case Tok.Num:
                    if (k.Text.Contains('.'))
                    {
                        int scale = k.Text.Length - k.Text.IndexOf('.') - 1;
                        return new ResultColumn { Type = SqlType.Decimal, Precision = (byte)Math.Min(38, k.Text.Length - 1), Scale = (byte)scale };
                    }
                    return new ResultColumn { Type = long.TryParse(k.Text, out long l) && l <= int.MaxValue ? SqlType.Int : SqlType.BigInt };
                case Tok.Str: return new ResultColumn { Type = SqlType.NVarChar };
                case Tok.Var: return scope.Types.TryGetValue(k.Text, out ResultColumn v) ? Copy(v) : null;
                case Tok.Word: case Tok.Name:
                    return aliases.TryGetValue(k.Text, out List<Token> a) && !a.Exists(x => x.IsIdent && x.Text.Equals(k.Text, StringComparison.OrdinalIgnoreCase))
                        ? Infer(a, scope, aliases, level + 1) : Column(k.Text);
                default: return null;
            }
        }
        if (IsColumnReference(e)) return Infer(e.GetRange(2, 1), scope, aliases, level + 1);
        if (e[0].Is("CASE"))
        {
            int then = e.FindIndex(k => k.Is("THEN"));
            int end = then + 1;
            while (end < e.Count && !e[end].Is("WHEN", "ELSE", "END")) end++;
            return then < 0 ? null : Infer(e.GetRange(then + 1, end - then - 1), scope, aliases, level + 1);
        }
        if (e[0].Kind == Tok.Word && e.Count > 2 && e[1].IsSym("(") && TSqlTranslator.Match(e, 1) == e.Count - 1)
        {
            List<List<Token>> args = Split(e.GetRange(2, e.Count - 3), 0, ",");
            switch (e[0].Text.ToLowerInvariant())
            {
                case "count": case "year": case "month": case "day": case "datepart": case "datediff": case "len": case "length":
                case "charindex": case "patindex": case "changes": case "instr":
                    return new ResultColumn { Type = SqlType.Int };
                case "count_big": case "row_number": case "rank": case "dense_rank": return new ResultColumn { Type = SqlType.BigInt };
                case "getdate": case "getutcdate": case "dateadd": return new ResultColumn { Type = SqlType.DateTime };
                case "tsql_identity": return new ResultColumn { Type = SqlType.Decimal, Precision = 38, Scale = 0 };
                case "tsql_convert": return args.Count > 0 && args[0].Count == 1 ? TSqlTypes.FromDeclared(args[0][0].Text) : null;
                case "sum": case "avg":
                    ResultColumn s = args.Count > 0 ? Infer(args[args.Count - 1], scope, aliases, level + 1) : null;
                    if (s != null && (s.Type == SqlType.Decimal || s.Type == SqlType.Money)) s.Precision = 38;
                    if (s != null && (s.Type == SqlType.Bit || s.Type == SqlType.TinyInt || s.Type == SqlType.SmallInt)) s.Type = SqlType.Int;
                    return s;
                case "max": case "min": case "abs": case "round": case "floor": case "ceiling":
                    return args.Count > 0 ? Infer(args[args.Count - 1], scope, aliases, level + 1) : null;
                case "ifnull": case "coalesce": case "nullif":
                    foreach (List<Token> a in args) { ResultColumn r = Infer(a, scope, aliases, level + 1); if (r != null) return r; }
                    return null;
                default:
                    return Array.IndexOf(new[] { "ltrim", "rtrim", "trim", "lower", "upper", "substring", "substr", "left", "right", "replace" }, e[0].Text.ToLowerInvariant()) >= 0
                        ? new ResultColumn { Type = SqlType.NVarChar } : null;
            }
        }
        int depth = 0;
        var operands = new List<List<Token>> { new List<Token>() };
        foreach (Token k in e)
        {
            if (k.IsSym("(")) depth++; else if (k.IsSym(")")) depth--;
            if (depth == 0 && k.IsSym("||")) return new ResultColumn { Type = SqlType.NVarChar };
            if (depth == 0 && k.Kind == Tok.Sym && "+-*/%".Contains(k.Text) && operands[operands.Count - 1].Count > 0) operands.Add(new List<Token>());
            else if (depth == 0 && k.Kind == Tok.Sym && "=<>!".Contains(k.Text[0])) return null;
            else operands[operands.Count - 1].Add(k);
        }
        if (operands.Count < 2) return null;
        ResultColumn result = null;
        foreach (List<Token> o in operands)
        {
            ResultColumn r = Infer(o, scope, aliases, level + 1);
            if (r == null) return null;
            if (result == null || Rank(r.Type) > Rank(result.Type)) result = r;
            if (result.Type == SqlType.Decimal && r.Type == SqlType.Decimal) result.Scale = Math.Max(result.Scale, r.Scale);
        }
        if (result.Type == SqlType.Decimal) result.Precision = 38;
        return result;
    }

    static int Rank(SqlType t)
    {
        switch (t)
        {
            case SqlType.DateTime: return 6;
            case SqlType.Float: case SqlType.Real: return 5;
            case SqlType.Decimal: case SqlType.Money: return 4;
            case SqlType.BigInt: return 3;
            case SqlType.Int: case SqlType.SmallInt: case SqlType.TinyInt: case SqlType.Bit: return 2;
            default: return 1;
        }
    }

    static ResultColumn Copy(ResultColumn c) { return new ResultColumn { Type = c.Type, Precision = c.Precision, Scale = c.Scale }; }

    /// <summary>Tables named in the statement being typed: their columns come first when a name is looked up.</summary>
    List<Catalog.Table> statementTables = new List<Catalog.Table>();

    ResultColumn Column(string name)
    {
        string declared = null;
        foreach (Catalog.Table t in statementTables)
        {
            Catalog.Column c = t.Columns.Find(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (c != null) { declared = c.Declared; break; }
        }
        declared = declared ?? catalog.ColumnType(name);
        return declared == null ? null : TSqlTypes.FromDeclared(declared);
    }

    static object Value(sqlite3_stmt stmt, int i)
    {
        switch (raw.sqlite3_column_type(stmt, i))
        {
            case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, i);
            case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, i);
            case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, i).utf8_to_string();
            case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(stmt, i).ToArray();
            default: return DBNull.Value;
        }
    }

    /// <summary>Binds a parameter; datetimes (and strings in one of the site's datetime forms) as canonical text.</summary>
    static void Bind(sqlite3_stmt stmt, int i, object v)
    {
        switch (v)
        {
            case null:
            case DBNull: raw.sqlite3_bind_null(stmt, i); break;
            case bool b: raw.sqlite3_bind_int64(stmt, i, b ? 1 : 0); break;
            case int or long or short or byte: raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(v)); break;
            case decimal m:
                // Decimals with a fractional part are bound as double, so digits beyond double
                // precision are lost. SQL Server keeps decimal values exact.
                if (m == decimal.Truncate(m) && Math.Abs(m) < long.MaxValue) raw.sqlite3_bind_int64(stmt, i, (long)m);
                else raw.sqlite3_bind_double(stmt, i, (double)m);
                break;
            case double or float: raw.sqlite3_bind_double(stmt, i, Convert.ToDouble(v)); break;
            case DateTime d: raw.sqlite3_bind_text(stmt, i, TSqlDates.Format(d)); break;
            case byte[] bytes: raw.sqlite3_bind_blob(stmt, i, bytes); break;
            case Guid g: raw.sqlite3_bind_text(stmt, i, g.ToString().ToUpperInvariant()); break;
            case string s: raw.sqlite3_bind_text(stmt, i, TSqlDates.NormaliseIfDate(s)); break;
            default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
        }
    }

    public void Begin()
    {
        // A nested BEGIN TRAN is ignored, so the first COMMIT ends the whole transaction. SQL
        // Server counts nesting in @@TRANCOUNT and commits only at the outermost COMMIT.
        if (inTransaction) return;
        Exec("BEGIN IMMEDIATE");
        inTransaction = true;
    }

    public void Commit()
    {
        if (!inTransaction) throw new SqlError("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
        Exec("COMMIT");
        inTransaction = false;
    }

    public void Rollback()
    {
        if (!inTransaction) throw new SqlError("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
        Exec("ROLLBACK");
        inTransaction = false;
    }

    public void Dispose()
    {
        if (inTransaction) try { Rollback(); } catch (SqliteException) { }
        connection?.Dispose();
        connection = null;
    }
}
