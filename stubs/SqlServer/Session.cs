// Stand-in for Microsoft SQL Server (see README): the engine side of one connection. Runs T-SQL batches
// on SQLite (one file a database name in the data folder) after TSqlTranslator has rewritten them.
using System.Globalization;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class Session : ISession
{
    readonly string dataFolder;
    SqliteConnection connection;
    bool inTransaction;

    public Session(string dataFolder, string database)
    {
        this.dataFolder = dataFolder;
        Directory.CreateDirectory(dataFolder);
        Use(string.IsNullOrEmpty(database) ? "master" : database);
    }

    public string Database { get; private set; }
    public bool InTransaction => inTransaction;

    public void Use(string database)
    {
        if (inTransaction) Rollback();
        connection?.Dispose();
        foreach (char c in Path.GetInvalidFileNameChars())
            if (database.IndexOf(c) >= 0) throw new SqlError("Database '" + database + "' does not exist.", 911);
        connection = new SqliteConnection(new SqliteConnectionStringBuilder
        {
            DataSource = Path.Combine(dataFolder, database + ".db"),
            Mode = SqliteOpenMode.ReadWriteCreate,
            Pooling = false,
            DefaultTimeout = 30
        }.ToString());
        connection.Open();
        TSqlFunctions.Register(connection, this);
        Exec("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000;");
        Database = database;
    }

    internal void Exec(string sql)
    {
        using SqliteCommand cmd = connection.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    /// <summary>The key of the last row inserted in a table with an identity column (@@IDENTITY, SCOPE_IDENTITY()).</summary>
    internal object LastIdentity = DBNull.Value;

    public IEnumerable<StatementResult> Execute(string sql, IList<SqlParam> parameters)
    {
        Dictionary<string, SqlParam> vars = Bind(parameters);
        foreach (string statement in TSqlBatch.Split(sql))
        {
            StatementResult result = Run(statement, vars);
            if (result != null) yield return result;
        }
    }

    public IEnumerable<StatementResult> ExecuteProcedure(string name, IList<SqlParam> parameters)
    {
        throw new SqlError("Could not find stored procedure '" + name + "'.", 2812);
    }

    static Dictionary<string, SqlParam> Bind(IList<SqlParam> parameters)
    {
        var vars = new Dictionary<string, SqlParam>(StringComparer.OrdinalIgnoreCase);
        if (parameters != null)
            foreach (SqlParam p in parameters)
            {
                string name = (p.Name ?? "").Trim();
                if (!name.StartsWith('@')) name = "@" + name;
                vars[name] = p;
            }
        return vars;
    }

    /// <summary>Runs one translated statement on SQLite and reads its rows with the SQL Server types of its columns.</summary>
    StatementResult Run(string statement, Dictionary<string, SqlParam> vars)
    {
        sqlite3 db = connection.Handle;
        int rc = raw.sqlite3_prepare_v2(db, statement, out sqlite3_stmt stmt, out string tail);
        if (rc != raw.SQLITE_OK) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string(), 102, 15);
        if (stmt == null || stmt.IsInvalid) return null;
        try
        {
            int n = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= n; i++)
            {
                string pname = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (pname == null || !vars.TryGetValue(pname, out SqlParam p))
                    throw new SqlError("Must declare the scalar variable \"" + pname + "\".", 137, 15);
                BindValue(stmt, i, p.Value);
            }
            int cols = raw.sqlite3_column_count(stmt);
            var result = new StatementResult();
            if (cols > 0)
            {
                result.Columns = new List<ResultColumn>();
                result.Rows = new List<object[]>();
            }
            var raws = new List<object[]>();
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                var row = new object[cols];
                for (int i = 0; i < cols; i++) row[i] = ColumnValue(stmt, i);
                raws.Add(row);
            }
            if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
            if (cols > 0)
            {
                for (int i = 0; i < cols; i++)
                {
                    ResultColumn c = TypeOf(raw.sqlite3_column_decltype(stmt, i).utf8_to_string(), raws, i);
                    c.Name = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                    result.Columns.Add(c);
                }
                foreach (object[] row in raws)
                {
                    for (int i = 0; i < cols; i++) row[i] = TSqlTypes.Convert(row[i], result.Columns[i]);
                    result.Rows.Add(row);
                }
            }
            else
            {
                string verb = statement.TrimStart().Split(' ', 2)[0].ToLowerInvariant();
                if (verb == "insert" || verb == "update" || verb == "delete") result.RowsAffected = raw.sqlite3_changes(db);
            }
            return result;
        }
        finally
        {
            raw.sqlite3_finalize(stmt);
        }
    }

    static ResultColumn TypeOf(string decltype, List<object[]> rows, int i)
    {
        if (decltype != null) return TSqlTypes.FromDeclared(decltype);
        return TSqlTypes.FromValues(rows, i);
    }

    static object ColumnValue(sqlite3_stmt stmt, int i)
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

    static void BindValue(sqlite3_stmt stmt, int i, object v)
    {
        switch (v)
        {
            case null:
            case DBNull: raw.sqlite3_bind_null(stmt, i); break;
            case bool b: raw.sqlite3_bind_int64(stmt, i, b ? 1 : 0); break;
            case int or long or short or byte: raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(v)); break;
            case decimal m:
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
        if (inTransaction) return;
        Exec("BEGIN");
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
        if (inTransaction) try { Rollback(); } catch (SqlError) { }
        connection?.Dispose();
        connection = null;
    }
}
