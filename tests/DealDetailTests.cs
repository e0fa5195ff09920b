using System;
using Xunit;

namespace Tests
{
    /// <summary>The deal page /team.aspx?id= runs the view of the deal's type with its side blocks.</summary>
    [Collection("Site")]
    public class DealDetailTests
    {
        readonly SiteFixture site;
        readonly string tag = "d" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public DealDetailTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        /// <summary>A deal of the type in a city of its own running since yesterday, first in the side lists.</summary>
        int Deal(string type)
        {
            return site.Deal("Title", tag + type, "City_id", site.City(tag), "Team_price", 8, "Per_number", 1, "Team_type", type, "Sort_order", 1000000,
                "End_time", DateTime.Now.AddDays(1));
        }

        [Fact]
        public void TeamPageShowsTheViewOfTheDealsType()
        {
            // deal type, its view's title, its buy link, the type of the other deals listed beside it
            string[,] views = { { "normal", "今日团购", "/ajax/car.aspx?id=", "normal" },
                { "seconds", "今日秒杀", "/team/buy.aspx?id=", "seconds" }, { "goods", "今日热销", "/ajax/car.aspx?id=", "seconds" } };
            Browser b = new Browser(site);
            for (int i = 0; i < 3; i++)
            {
                int deal = Deal(views[i, 0]), other = Deal(views[i, 3]);
                b.Get("/team.aspx?id=" + deal);
                Assert.Contains(views[i, 1] + "：" + tag + views[i, 0] + "</h2>", b.Body);
                Assert.Contains("href=\"" + views[i, 2] + deal + "\"", b.Body);
                Assert.Contains("<a href=\"/team.aspx?id=" + other + "\">", b.Body);
            }
            Assert.Equal("", b.Get("/team.aspx?id=" + int.MaxValue).Trim());
        }
    }
}
