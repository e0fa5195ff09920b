using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using LTP.Common;
using Maticsoft.DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>Maticsoft.DBUtility's paging as the list pages and BLL.Flow call it (1-based page index, totals, a filter
    /// carrying its own "order by"), and LTP.Common.DESEncrypt as BasePage keeps its cookies with it.</summary>
    [Collection("SqlServer")]
    public class DbHelperTests
    {
        public DbHelperTests(SqlServerFixture server)
        {
            // Ids 1..7; Grp=1 on the odd ones (1,3,5,7).
            try { DbHelperSQL.ExecuteSql("create table dbh_rows (Id int identity(1,1) primary key, Grp int, Name nvarchar(20))"); }
            catch (SqlException) { return; }
            for (int i = 1; i <= 7; i++) DbHelperSQL.ExecuteSql("insert into dbh_rows(Grp,Name) values(" + (i % 2) + ",'r" + i + "')");
        }

        static int[] Ids(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Id"])).ToArray();
        }

        [Fact]
        public void SelectByPagerGivesTheOneBasedPageAndTheTotals()
        {
            Pagers p = DbHelperSQL.SelectByPager("*", "Grp=1", "Id desc", 2, 3, "dbh_rows", "", "");
            Assert.Equal(new[] { 1 }, Ids(p.MyData));
            Assert.Equal(4, p.TotalRecords);
            Assert.Equal(2, p.TotalPage);
        }

        [Fact]
        public void AnOrderByInsideTheFilterOrdersTheRowsAndStaysOutOfTheCount()
        {
            int total;
            DataSet ds = DbHelperSQL.Page(2, 2, "dbh_rows", "Grp=1 order by Id desc", " Name", "Id,Name", out total);
            Assert.Equal(new[] { 3, 1 }, Ids(ds.Tables[0]));
            Assert.Equal(4, total);
            // BLL.Flow reads the last detail of an order this way.
            Assert.Equal(6, Convert.ToInt32(DbHelperSQL.SelectByFilter("Id", "Grp=0 order by Id desc ", "", "dbh_rows").Rows[0]["Id"]));
        }

        [Fact]
        public void DesEncryptRoundTripsAndAnotherKeyNeverGivesTheText()
        {
            string secret = DESEncrypt.Encrypt("团购user42", "login-key");
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("团购user42", DESEncrypt.Decrypt(secret, "login-key"));
            for (int i = 0; i < 20; i++)
            {
                string other = null;
                try { other = DESEncrypt.Decrypt(secret, "other-key" + i); }
                catch (CryptographicException) { }
                catch (ArgumentException) { }
                Assert.NotEqual("团购user42", other);
            }
            // A cookie value that was never encrypted is refused, not passed through.
            Assert.ThrowsAny<Exception>(() => DESEncrypt.Decrypt("42", "login-key"));
        }
    }
}
