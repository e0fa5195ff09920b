// Stand-in for Microsoft SQL Server (see README): the types that pass between the TDS front
// (Tds*.cs: the wire protocol) and the engine (Session and the T-SQL translation, run on SQLite).
namespace SqlServerStandIn;

/// <summary>The SQL Server type a result column or parameter carries on the wire.</summary>
public enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Money, Float, Real, DateTime, NVarChar, NText, VarBinary, UniqueIdentifier }

/// <summary>A parameter of sp_executesql or of a procedure called by name. Value is DBNull.Value or a CLR value
/// (int, long, short, byte, bool, decimal, double, float, DateTime, string, byte[], Guid).</summary>
public sealed class SqlParam
{
    public string Name;      // with its '@', as the client sent it
    public object Value;
    public SqlType Type;
    public bool IsOutput;
}

public sealed class ResultColumn
{
    public string Name;
    public SqlType Type;
    public byte Precision;   // decimal only
    public byte Scale;       // decimal only
}

/// <summary>One statement's outcome: a result set (Columns not null) and/or a count of rows affected (-1: none).</summary>
public sealed class StatementResult
{
    public List<ResultColumn> Columns;
    public List<object[]> Rows;   // values as for SqlParam.Value
    public int RowsAffected = -1;
}

/// <summary>An error SQL Server would raise; the front sends it as an ERROR token and the connection goes on.</summary>
public sealed class SqlError : Exception
{
    public int Number;
    public byte Class;
    public SqlError(string message, int number = 50000, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

/// <summary>The engine's side of one connection (implemented in Session.cs).</summary>
public interface ISession : IDisposable
{
    string Database { get; }
    /// <summary>Switches database (LOGIN7's database, or USE): one SQLite file per name in the data folder.</summary>
    void Use(string database);
    /// <summary>Runs a T-SQL batch (or sp_executesql's statement with its parameters); lazily yields each statement's
    /// result; throws SqlError for a failing statement after yielding those before it.</summary>
    IEnumerable<StatementResult> Execute(string sql, IList<SqlParam> parameters);
    /// <summary>Runs a procedure kept by CREATE PROCEDURE, called by name with its parameters.</summary>
    IEnumerable<StatementResult> ExecuteProcedure(string name, IList<SqlParam> parameters);
    void Begin();
    void Commit();
    void Rollback();
    bool InTransaction { get; }
}
