// Stand-in for Microsoft SQL Server (see README): what the engine knows of a database's tables (declared
// column types, identity keys), the old catalog tables sysobjects, syscolumns, systypes, syscomments,
// sysindexes and sysindexkeys as the backup/restore and install code reads them, and the kept procedures.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Catalog
{
    public sealed class Column
    {
        public string Name, Declared, Default;
        public bool NotNull, Key, Identity;
    }

    public sealed class Table
    {
        public long Id;
        public string Name;
        public List<Column> Columns = new List<Column>();
        public bool HasIdentity { get { return Columns.Exists(c => c.Identity); } }
    }

    public const string ProcTable = "tsql_procedures";
    static readonly string[] SystemTables = { "sysobjects", "syscolumns", "systypes", "syscomments", "sysindexes", "sysindexkeys" };

    readonly SqliteConnection c;
    long version = -1;
    List<Table> tables;
    Dictionary<string, string> columnTypes;

    public Catalog(SqliteConnection connection) { c = connection; }

    /// <summary>A command with its arguments bound as $0, $1, ...</summary>
    SqliteCommand Command(string sql, params object[] args)
    {
        SqliteCommand cmd = c.CreateCommand();
        cmd.CommandText = sql;
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("$" + i, args[i] ?? DBNull.Value);
        return cmd;
    }

    object Scalar(string sql, params object[] args)
    {
        using SqliteCommand cmd = Command(sql, args);
        return cmd.ExecuteScalar();
    }

    void NonQuery(string sql, params object[] args)
    {
        using SqliteCommand cmd = Command(sql, args);
        cmd.ExecuteNonQuery();
    }

    /// <summary>The tables as of the last Refresh (called before each statement).</summary>
    public List<Table> Tables { get { return tables ?? Refresh(); } }

    public List<Table> Refresh()
    {
        long v = (long)Scalar("PRAGMA main.schema_version");
        if (v == version) return tables;
        var list = new List<Table>();
        using (SqliteCommand cmd = Command("SELECT rowid, name, sql FROM main.sqlite_schema WHERE type='table' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\' AND name<>'" + ProcTable + "' ORDER BY rowid"))
        {
            using SqliteDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                var t = new Table { Id = r.GetInt64(0) * 1000, Name = r.GetString(1) };
                t.Columns.Add(new Column { Default = r.IsDBNull(2) ? "" : r.GetString(2) });
                list.Add(t);
            }
        }
        foreach (Table t in list)
        {
            bool autoincrement = t.Columns[0].Default.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) >= 0;
            t.Columns.Clear();
            using SqliteCommand cmd = Command("SELECT name, type, \"notnull\", dflt_value, pk FROM pragma_table_info($0) ORDER BY cid", t.Name);
            using SqliteDataReader r = cmd.ExecuteReader();
            while (r.Read())
            {
                var col = new Column
                {
                    Name = r.GetString(0),
                    Declared = r.IsDBNull(1) || r.GetString(1) == "" ? "nvarchar" : r.GetString(1),
                    NotNull = r.GetInt64(2) != 0,
                    Default = r.IsDBNull(3) ? null : r.GetString(3),
                    Key = r.GetInt64(4) > 0
                };
                col.Identity = col.Key && autoincrement && col.Declared.Equals("INTEGER", StringComparison.OrdinalIgnoreCase);
                if (col.Identity) { col.Declared = "int"; col.NotNull = true; }
                t.Columns.Add(col);
            }
        }
        var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (Table t in list)
            foreach (Column col in t.Columns)
                if (!types.ContainsKey(col.Name)) types[col.Name] = col.Declared;
        tables = list;
        columnTypes = types;
        version = v;
        return tables;
    }

    public Table Find(string name)
    {
        return Tables.Find(t => t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The declared type of a column of that name in any table (for typing computed result columns).</summary>
    public string ColumnType(string column)
    {
        _ = Tables;
        return columnTypes.TryGetValue(column, out string type) ? type : null;
    }

    public static bool IsSystemTable(string name)
    {
        return Array.Exists(SystemTables, s => s.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The SQL Server type number (systypes.xtype) and byte length of a declared type.</summary>
    static (int xtype, int length, int prec, int scale) SqlServerType(string declared)
    {
        string d = declared.ToLowerInvariant().Replace(" ", "");
        int paren = d.IndexOf('(');
        string name = paren < 0 ? d : d.Substring(0, paren);
        string[] args = paren < 0 ? new string[0] : d.Substring(paren + 1).TrimEnd(')').Split(',');
        int n = args.Length > 0 && int.TryParse(args[0], out int v) ? v : -1;
        switch (name)
        {
            case "int": case "integer": return (56, 4, 10, 0);
            case "bigint": return (127, 8, 19, 0);
            case "smallint": return (52, 2, 5, 0);
            case "tinyint": return (48, 1, 3, 0);
            case "bit": return (104, 1, 1, 0);
            case "decimal": case "numeric":
                int p = n < 0 ? 18 : n, s = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0;
                return (name == "decimal" ? 106 : 108, p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17, p, s);
            case "money": return (60, 8, 19, 4);
            case "float": return (62, 8, 53, 0);
            case "real": return (59, 4, 24, 0);
            case "datetime": return (61, 8, 23, 3);
            case "smalldatetime": return (58, 4, 16, 0);
            case "text": return (35, 16, 0, 0);
            case "ntext": return (99, 16, 0, 0);
            case "image": return (34, 16, 0, 0);
            case "uniqueidentifier": return (36, 16, 0, 0);
            case "char": return (175, n < 0 ? 1 : n, n < 0 ? 1 : n, 0);
            case "nchar": return (239, n < 0 ? 2 : 2 * n, n < 0 ? 1 : n, 0);
            case "varchar": return (167, n, n, 0);
            case "varbinary": return (165, n, n, 0);
            default: return (231, n < 0 ? -1 : 2 * n, n, 0);
        }
    }

    static readonly (int, string)[] TypeNames =
    {
        (56, "int"), (127, "bigint"), (52, "smallint"), (48, "tinyint"), (104, "bit"), (106, "decimal"), (108, "numeric"),
        (60, "money"), (62, "float"), (59, "real"), (61, "datetime"), (58, "smalldatetime"), (35, "text"), (99, "ntext"),
        (34, "image"), (36, "uniqueidentifier"), (175, "char"), (239, "nchar"), (167, "varchar"), (165, "varbinary"), (231, "nvarchar")
    };

    /// <summary>(Re)fills the temporary catalog tables from the schema, before a statement that reads them.</summary>
    public void FillSystemTables()
    {
        NonQuery(@"CREATE TEMP TABLE IF NOT EXISTS sysobjects(id int, name nvarchar(128), xtype char(2), type char(2), uid smallint, parent_obj int, crdate datetime);
CREATE TEMP TABLE IF NOT EXISTS syscolumns(id int, colid smallint, name nvarchar(128), xtype tinyint, xusertype smallint, length smallint, status tinyint, prec smallint, scale int, colstat smallint, cdefault int, isnullable int);
CREATE TEMP TABLE IF NOT EXISTS systypes(xtype tinyint, xusertype smallint, name nvarchar(128), length smallint);
CREATE TEMP TABLE IF NOT EXISTS syscomments(id int, colid smallint, text nvarchar(4000));
CREATE TEMP TABLE IF NOT EXISTS sysindexes(id int, indid smallint, name nvarchar(128));
CREATE TEMP TABLE IF NOT EXISTS sysindexkeys(id int, indid smallint, colid smallint, keyno smallint);
DELETE FROM temp.sysobjects; DELETE FROM temp.syscolumns; DELETE FROM temp.systypes; DELETE FROM temp.syscomments; DELETE FROM temp.sysindexes; DELETE FROM temp.sysindexkeys;");
        string now = TSqlDates.Format(DateTime.Now);
        foreach ((int x, string name) in TypeNames)
            NonQuery("INSERT INTO temp.systypes VALUES($0,$0,$1,$2)", x, name, SqlServerType(name).length);
        // sysname shares nvarchar's xtype; only xusertype tells the two apart
        NonQuery("INSERT INTO temp.systypes VALUES(231,256,'sysname',256)");
        foreach (Table t in Tables)
        {
            NonQuery("INSERT INTO temp.sysobjects VALUES($0,$1,'U','U',1,0,$2)", t.Id, t.Name, now);
            Column key = null;
            for (int i = 0; i < t.Columns.Count; i++)
            {
                Column col = t.Columns[i];
                var ty = SqlServerType(col.Declared);
                long defaultId = col.Default == null ? 0 : t.Id + 1 + i;
                NonQuery("INSERT INTO temp.syscolumns VALUES($0,$1,$2,$3,$3,$4,$5,$6,$7,$8,$9,$10)",
                    t.Id, i + 1, col.Name, ty.xtype, ty.length, col.NotNull ? 0 : 8, ty.prec, ty.scale, col.Identity ? 1 : 0, defaultId, col.NotNull ? 0 : 1);
                if (col.Default != null)
                {
                    NonQuery("INSERT INTO temp.syscomments VALUES($0,1,$1)", defaultId, "(" + col.Default + ")");
                    NonQuery("INSERT INTO temp.sysobjects VALUES($0,$1,'D','D',1,$2,$3)", defaultId, "DF_" + t.Name + "_" + col.Name, t.Id, now);
                }
                if (col.Key && key == null)
                {
                    key = col;
                    NonQuery("INSERT INTO temp.sysindexes VALUES($0,1,$1)", t.Id, "PK_" + t.Name);
                    NonQuery("INSERT INTO temp.sysindexkeys VALUES($0,1,$1,1)", t.Id, i + 1);
                }
            }
        }
        long pid = 1;
        foreach (string proc in Procedures())
            NonQuery("INSERT INTO temp.sysobjects VALUES($0,$1,'P','P',1,0,$2)", pid++, proc, now);
    }

    void EnsureProcTable()
    {
        NonQuery("CREATE TABLE IF NOT EXISTS " + ProcTable + "(name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT NOT NULL)");
    }

    bool HasProcTable()
    {
        return (long)Scalar("SELECT count(*) FROM main.sqlite_schema WHERE name='" + ProcTable + "'") > 0;
    }

    List<string> Procedures()
    {
        var list = new List<string>();
        if (!HasProcTable()) return list;
        using SqliteCommand cmd = Command("SELECT name FROM " + ProcTable + " ORDER BY name");
        using SqliteDataReader r = cmd.ExecuteReader();
        while (r.Read()) list.Add(r.GetString(0));
        return list;
    }

    public void SaveProcedure(string name, string definition, bool replace)
    {
        EnsureProcTable();
        if (!replace && Scalar("SELECT count(*) FROM " + ProcTable + " WHERE name=$0", name) is long n && n > 0)
            throw new SqlError("There is already an object named '" + name + "' in the database.", 2714);
        NonQuery("INSERT OR REPLACE INTO " + ProcTable + "(name, definition) VALUES($0,$1)", name, definition);
    }

    public bool DropProcedure(string name)
    {
        EnsureProcTable();
        NonQuery("DELETE FROM " + ProcTable + " WHERE name=$0", name);
        return (long)Scalar("SELECT changes()") > 0;
    }

    public string LoadProcedure(string name)
    {
        if (!HasProcTable()) return null;
        return Scalar("SELECT definition FROM " + ProcTable + " WHERE name=$0", name) as string;
    }
}
