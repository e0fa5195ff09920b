using System;
using System.Data.SqlClient;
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

        /// <summary>Runs a statement on the site's database; returns @@IDENTITY.</summary>
        int Sql(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(site.ConnectionString))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql + ";select @@IDENTITY", c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>A deal of the type in a city of its own running since yesterday, first in the side lists.</summary>
        int Deal(string type)
        {
            int city = Sql("insert into Category (Zone,Name,Ename,Letter) values ('city',@p0,@p0,'D')", tag);
            return Sql("insert into Team (Title,City_id,Team_price,Market_price,Min_number,Max_number,Per_number,Team_type,Sort_order,Begin_time,End_time)"
                + " values (@p0,@p1,8,20,1,0,1,@p2,1000000,@p3,@p4)", tag + type, city, type, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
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
