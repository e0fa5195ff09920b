using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The site starts, installs through /install.aspx and shows the city's deal on the home page,
    /// or the subscribe page while there is none.</summary>
    [Collection("Site")]
    public class SiteTests
    {
        readonly SiteFixture site;
        public SiteTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FirstVisitInstallsAndGoesHome()
        {
            site.EnsureInstalled();
            Browser b = site.Installed;
            Assert.Equal("/index.aspx", b.Url);
            Assert.Equal(HttpStatusCode.OK, b.Status);
            // a new site has no deal yet: the home page shows the subscribe page
            Assert.Contains("class=\"subscribe\"", b.Body);
            Assert.Contains("install.ok", new Browser(site).Get("/install.aspx"));
        }

        [Theory]
        [InlineData("sa", "", "您输入的信息不完整")]
        [InlineData("sa", "wrong", "数据库连接失败")]
        public void InstallShowsWhyItFailed(string user, string pass, string message)
        {
            using (site.Uninstalled())
            {
                Browser b = new Browser(site);
                b.PostBack("/install.aspx", "host", site.DbHost, "user", user, "pass", pass, "name", SiteFixture.DbName);
                Assert.Equal("/install.aspx", b.Url);
                Assert.Contains(message, b.Body);
                Assert.False(File.Exists(site.InstallMark));
            }
        }

        /// <summary>The "more deals" setting (system.needmoretuan, config moretuan) picks the home layout.</summary>
        [Theory]
        [InlineData(0, "0", "team_view")]
        [InlineData(1, "0", "tuanmore")]
        [InlineData(1, "1", "treemore2")]
        [InlineData(1, "2", "treemore3")]
        public void HomeShowsTheCitysDeal(int needmoretuan, string moretuan, string layout)
        {
            site.EnsureInstalled();
            string ename = layout + Environment.TickCount;
            int city = Run("insert into Category (Zone,Name,Ename,Letter) values ('city',@p0,@p1,'T')", ename, ename);
            string title = "团购" + ename;
            int deal = Run("insert into Team (Title,City_id,Team_price,Market_price,Min_number,Max_number,Per_number,Delivery,Team_type,Begin_time,End_time)"
                + " values (@p0,@p1,@p2,@p3,1,100,1,'express','normal',@p4,@p5)",
                title, city, 19.9m, 99m, DateTime.Now.AddHours(-1), DateTime.Now.AddDays(1));
            string config = Path.Combine(site.SiteRoot, "config", "data.config");
            string before = File.ReadAllText(config);
            try
            {
                Run("update [system] set needmoretuan=@p0 where id=1", needmoretuan);
                XDocument settings = XDocument.Parse(before);
                settings.Root.Element("system").SetElementValue("moretuan", moretuan);
                File.WriteAllText(config, settings.ToString());
                Browser b = new Browser(site);
                b.Get("/index.aspx?ename=" + ename);
                // the site drops its cached settings when it sees data.config change
                for (int i = 0; i < 40 && !b.Body.Contains("class=\"" + layout + "\""); i++)
                {
                    Thread.Sleep(250);
                    b.Get("/index.aspx");
                }
                Assert.Contains("class=\"" + layout + "\"", b.Body);
                Assert.Contains(title, b.Body);
                Assert.Contains("19.9", b.Body);
                Assert.Contains("/ajax/car.aspx?id=" + deal, b.Body);
            }
            finally
            {
                Run("update [system] set needmoretuan=0 where id=1");
                File.WriteAllText(config, before);
            }
        }

        /// <summary>Runs a statement on the site's database; returns @@IDENTITY (0 if none).</summary>
        int Run(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(site.ConnectionString))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql + ";select @@IDENTITY", c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                object id = cmd.ExecuteScalar();
                return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
            }
        }
    }
}
