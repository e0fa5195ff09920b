using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Maticsoft.DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>db/db.sql loaded into the SQL Server stand-in by WebSiteHelper.Restore, and the T-SQL the DAL sends
    /// against it: datetime literals in the site's culture, TOP in a subquery, sp_GetListByPageAndFileds.</summary>
    [Collection("SqlServer")]
    public class SchemaTests : IDisposable
    {
        readonly SqlServerFixture server;
        readonly bool restored;

        public SchemaTests(SqlServerFixture server)
        {
            this.server = server;
            restored = server.UseSchema("schema");
        }

        /// <summary>
        /// Puts the ConnectionString setting back to the server's own after each test, whatever
        /// UseSchema pointed it at.
        /// </summary>
        public void Dispose()
        {
            TestSettings.Set("ConnectionString", server.ConnectionString);
        }

        static void AddTeam(string title, DateTime begin, DateTime end)
        {
            DbHelperSQL.ExecuteSql("insert into Team(Title,Begin_time,End_time,Delivery,Farefree,Sort_order) values(@t,@b,@e,'express',1,0)",
                new SqlParameter("@t", title), new SqlParameter("@b", begin), new SqlParameter("@e", end));
        }

        [Fact]
        public void RestoreLoadsEveryTableAndTheSystemRow()
        {
            Assert.True(restored);
            string script = File.ReadAllText(Path.Combine(TestSettings.Root, "Maticsoft.Web", "web", "db", "db.sql"));
            string[] expected = Regex.Matches(script, @"CREATE TABLE \[(\w+)\]").Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(n => n).ToArray();
            string[] tables = DbHelperSQL.Query("select name from sysobjects where xtype='U'").Tables[0].Rows.Cast<DataRow>()
                .Select(r => r["name"].ToString()).OrderBy(n => n).ToArray();
            // Pins the count so a regex that matched nothing cannot pass by comparing two empty
            // lists.
            Assert.Equal(32, expected.Length);
            Assert.Equal(expected, tables);
            Maticsoft.Model.System system = new Maticsoft.DAL.System().GetModel(1);
            Assert.Equal(3.7m, system.Siteversion);
            Assert.False(system.MailSSL);
        }

        [Fact]
        public void DatetimeColumnsCompareWithLiteralsInTheSiteCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The DAL writes datetime literals in the current culture. Restoring it in finally
            // keeps the change from leaking into later tests on this thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                DateTime now = DateTime.Now;
                // Only this team has begun and not ended: "dt-later" begins in 2 hours, "dt-over"
                // ended 2 hours ago.
                AddTeam("dt-current", now.AddDays(-1), now.AddDays(1));
                AddTeam("dt-later", now.AddHours(2), now.AddDays(1));
                AddTeam("dt-over", now.AddDays(-1), now.AddHours(-2));
                List<Maticsoft.Model.Team> today = new Maticsoft.DAL.Team().SearchTodayTeam();
                Assert.Equal(new[] { "dt-current" }, today.Select(t => t.Title).Where(t => t.StartsWith("dt-")).ToArray());
                // Only the date is compared, since SQL Server datetime rounds to steps of about 3
                // ms.
                Assert.Equal(now.AddDays(1).Date, today.Single(t => t.Title == "dt-current").End_time.Date);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TopInsideNotInSubqueryPagesTheRows()
        {
            for (int i = 1; i <= 5; i++) AddTeam("tp-" + i, DateTime.Now, DateTime.Now);
            // Size 2 after skipping the first 2 by Id: of tp-1..tp-5 this leaves tp-3 and tp-4.
            DataSet page = new Maticsoft.DAL.Team().GetList(2, "Title like 'tp-%' and Id not in (select top 2 Id from Team where Title like 'tp-%' order by Id)", "Id");
            Assert.Equal(new[] { "tp-3", "tp-4" }, page.Tables[0].Rows.Cast<DataRow>().Select(r => r["Title"].ToString()).ToArray());
        }

        [Theory]
        [InlineData("order by Id desc")]
        [InlineData("Id desc")]
        public void ProcedureGivesThePageThenTheCount(string orderString)
        {
            // Rows are added only once, so the second theory case finds the same five and the
            // count stays 5.
            if (DbHelperSQL.Query("select Id from Team where Title like 'sp-%'").Tables[0].Rows.Count == 0)
                for (int i = 1; i <= 5; i++) AddTeam("sp-" + i, DateTime.Now, DateTime.Now);
            int count;
            // Page 2 of size 2 under Id desc: sp-5, sp-4 on page 1, then sp-3, sp-2. The order
            // string works with or without the "order by" prefix.
            List<Maticsoft.Model.Team> page = new Maticsoft.DAL.Team().SearchTeam(2, 2, "*", orderString, "Title like 'sp-%'", out count);
            Assert.Equal(5, count);
            Assert.Equal(new[] { "sp-3", "sp-2" }, page.Select(t => t.Title).ToArray());
        }
    }
}
