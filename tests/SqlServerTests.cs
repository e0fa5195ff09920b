using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Utils;
using Xunit;

namespace Tests
{
    /// <summary>The application's data access (Utils.tuanDataBase, DBHelper) against the SQL Server stand-in:
    /// logins, errors, transactions and keys as SqlClient sees them.</summary>
    [Collection("SqlServer")]
    public class SqlServerTests
    {
        readonly SqlServerFixture server;
        public SqlServerTests(SqlServerFixture server) { this.server = server; }

        [Fact]
        public void BadStatementRaisesSqlExceptionAndTheConnectionGoesOn()
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                SqlException e = Assert.Throws<SqlException>(() => db.SqlExec("update no_such_table set x = 1"));
                Assert.Contains("no_such_table", e.Message);
                Assert.Equal(7, db.SqlExecDataRow("select 7 as n").ToInt("n"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            TestSettings.Set("ConnectionString", server.ConnectionStringWith("wrong"));
            try
            {
                SqlException e = Assert.Throws<SqlException>(() => new tuanDataBase(false));
                Assert.Equal(18456, e.Number);
                Assert.Contains("Login failed for user 'sa'.", e.Message);
            }
            finally
            {
                TestSettings.Set("ConnectionString", server.ConnectionString);
            }
        }

        [Fact]
        public void TransactionKeepsItsRowsOnlyWhenCommitted()
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                db.SqlExec("create table wire_tx (name nvarchar(50))");
            }
            using (tuanDataBase db = new tuanDataBase(true))
            {
                db.SqlExec("insert into wire_tx(name) values(@name)", new[] { new SqlParameter("@name", "dropped") });
            }
            using (tuanDataBase db = new tuanDataBase(true))
            {
                db.SqlExec("insert into wire_tx(name) values(@name)", new[] { new SqlParameter("@name", "kept") });
                db.Commit();
            }
            using (tuanDataBase db = new tuanDataBase(false))
            {
                DataTable t = db.SqlExecDatatable("select name from wire_tx");
                Assert.Equal(new[] { "kept" }, t.Rows.Cast<DataRow>().Select(r => (string)r["name"]).ToArray());
            }
        }

        [Fact]
        public void AskInsertReturnsTheNewKey()
        {
            using (tuanDataBase db = new tuanDataBase(false))
            {
                try { db.SqlExecDataRow("select count(*) as n from [ask]"); }
                catch (SqlException)
                {
                    db.SqlExec("create table [ask] (id int identity(1,1) primary key, user_id int, team_id int, city_id int, content nvarchar(4000), create_time datetime)");
                }
                int first = DBHelper.Ask_Insert(db, 1, 2, 3, "什么时候发货？");
                int second = DBHelper.Ask_Insert(db, 1, 2, 3, "可以退款吗？");
                Assert.True(first > 0);
                Assert.Equal(first + 1, second);
                Assert.Equal("可以退款吗？", db.SqlExecDataRow("select content from [ask] where id=" + second)["content"]);
            }
        }
    }
}
