using System;
using System.IO;
using System.Net;
using System.Threading;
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
            string title = "团购" + ename;
            int deal = site.Deal("Title", title, "City_id", site.City(ename), "Team_price", 19.9m, "Market_price", 99m, "Max_number", 100, "Per_number", 1,
                "Delivery", "express", "Begin_time", DateTime.Now.AddHours(-1), "End_time", DateTime.Now.AddDays(1));
            using (site.Settings("needmoretuan", needmoretuan))
            using (site.DataConfig("moretuan", moretuan))
            {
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
        }
    }
}
