/*
 * Exercises Maticsoft.BLL classes against a SQL Server schema: small helpers write a user, a deal
 * or an order through the BLL, and each test either reads a model back or drives a business call
 * and then checks the stored rows. Every test is in the "SqlServer" xUnit collection, so tests in
 * it never run in parallel against the shared fixture. The constructor selects the "datalayer"
 * schema and the cache setting before any test body runs, and Dispose writes the fixture's
 * connection string back into the settings afterwards. Rows are added without being removed in all
 * but the order-deletion test, so names and pay ids carry a "dl-" prefix.
 */
using System;
using System.Linq;
using Maticsoft.DBUtility;
using Xunit;

namespace Tests
{
    /// <summary>Maticsoft.BLL against the SQL Server stand-in loaded with db/db.sql: models written by Add read back
    /// by GetModel, and the rules of the existing BLL files the jobs rest on (city lookup, paying an order or a
    /// recharge, the pay price, deleting an order, the money-record table).</summary>
    [Collection("SqlServer")]
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// Fixture injected by xUnit for the whole collection, so the same server object is seen by
        /// every test class in it.
        /// </summary>
        readonly SqlServerFixture server;

        public DataLayerTests(SqlServerFixture server)
        {
            this.server = server;
            // Fails the test in its constructor when the schema cannot be selected, rather than
            // letting the test body run against other tables.
            Assert.True(server.UseSchema("datalayer"));
            // As Web.config has it: cached models (BLL GetModelByCache) live 30 minutes. Outside a web host Mono's
            // cache timer fails when an entry expires, so none may expire during the run.
            TestSettings.Set("ModelCache", "30");
        }

        /// <summary>
        /// Runs after each test and puts the fixture's connection string back, so the next test
        /// class in the collection starts from the server's own connection.
        /// </summary>
        public void Dispose()
        {
            TestSettings.Set("ConnectionString", server.ConnectionString);
        }

        /// <summary>
        /// Add's return value is not used here: the id is found again by name, so each caller
        /// passes a name of its own. The balance is set afterwards through Updatemoney with money
        /// as the amount.
        /// </summary>
        static int AddUser(string name, decimal money)
        {
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            bll.Add(new Maticsoft.Model.UserInfo { Username = name, Email = name + "@example.com", Mobile = "13800000000", Newbie = "N", Create_time = DateTime.Now });
            int id = bll.Getuserid(name);
            bll.Updatemoney(id, money, 0);
            return id;
        }

        /// <summary>
        /// Adds an open deal that began a day ago, ends in a day, expires in 30 days and has state
        /// "none", and returns the id that Team.Add gives back.
        /// </summary>
        static int AddTeam(string title, string delivery, int min, string conduser)
        {
            DateTime now = DateTime.Now;
            return new Maticsoft.BLL.Team().Add(new Maticsoft.Model.Team
            {
                Title = title, Product = title, Delivery = delivery, Min_number = min, Conduser = conduser, State = "none", Team_type = "normal",
                Begin_time = now.AddDays(-1), End_time = now.AddDays(1), Expire_time = now.AddDays(30)
            });
        }

        /// <summary>
        /// Adds an unpaid alipay order with Price left unset. payid may be null when the pay id is
        /// built later from the deal, user and order ids.
        /// </summary>
        static int AddOrder(int user, int team, int quantity, decimal origin, string payid)
        {
            return new Maticsoft.BLL.Order().Add(new Maticsoft.Model.Order
            {
                User_id = user, Team_id = team, Quantity = quantity, Origin = origin, State = "unpay", Service = "alipay", Pay_id = payid, Create_time = DateTime.Now
            });
        }

        [Fact]
        public void TeamIsReadBackAsWrittenByGetModelAndByItsListsAndPagedByTheCallersFilter()
        {
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            // A fixed time in whole seconds, so the read-back comparisons of Begin_time and
            // Start_time are exact after SQL Server's datetime rounding.
            DateTime begin = new DateTime(2026, 1, 2, 3, 4, 5);
            int id = bll.Add(new Maticsoft.Model.Team
            {
                Title = "双人套餐", Team_price = 12.5m, Market_price = 30m, Min_number = 3, Delivery = "express", Conduser = "Y", Team_type = "normal",
                Begin_time = begin, End_time = begin.AddDays(2), Expire_time = begin.AddDays(9), Start_time = begin.AddDays(1)
            });
            Maticsoft.Model.Team team = bll.GetModel(id);
            Assert.Equal("双人套餐", team.Title);
            Assert.Equal(12.5m, team.Team_price);
            Assert.Equal(begin, team.Begin_time);
            Assert.Equal(begin.AddDays(1), team.Start_time);
            // Neither time was set, and ?? yields null only when both come back null.
            Assert.Null(team.Reach_time ?? team.Close_time);
            // GetModelList takes a raw where clause. The listed model must agree with GetModel on
            // the same fields, including the nullable times.
            Maticsoft.Model.Team listed = bll.GetModelList("Id=" + id).Single();
            Assert.Equal(new object[] { team.Title, team.Team_price, team.Min_number, team.Conduser, team.End_time, team.Start_time, team.Reach_time },
                new object[] { listed.Title, listed.Team_price, listed.Min_number, listed.Conduser, listed.End_time, listed.Start_time, listed.Reach_time });

            // Two more deals share a title, so the paged query below matches three rows: the first
            // deal and these two.
            for (int i = 0; i < 2; i++) bll.Add(new Maticsoft.Model.Team { Title = "today-page", Begin_time = begin, End_time = begin, Expire_time = begin });
            int count;
            // With a page size of 2 in id order, page 2 holds only the third of the three matches,
            // a "today-page" row. count is the total over all pages, 3.
            var page = bll.SearchTodayTeam(2, 2, "*", "id asc", "Title in ('today-page','双人套餐')", out count);
            Assert.Equal(3, count);
            Assert.Equal("today-page", page.Single().Title);
        }

        [Fact]
        public void UserIsReadBackAsWrittenAndFoundByNameOrEmail()
        {
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            int added = bll.Add(new Maticsoft.Model.UserInfo { Username = "张三", Email = "zs@example.com", Password = "0123456789abcdef0123456789abcdef", Newbie = "N", Manager = "N", City_id = 7, Create_time = new DateTime(2026, 5, 6, 7, 8, 9) });
            // Add returns the new id, which at this point is also the largest id in the table.
            Assert.Equal(bll.GetMaxId(), added);
            Maticsoft.Model.UserInfo user = bll.GetModel(added);
            // Money and Auth are not set on the model, yet they read back as 0 and an empty
            // string.
            Assert.Equal(new object[] { "张三", "zs@example.com", "N", 7, new DateTime(2026, 5, 6, 7, 8, 9), 0m, "" },
                new object[] { user.Username, user.Email, user.Newbie, user.City_id, user.Create_time, user.Money, user.Auth });
            Assert.Equal(added, bll.Getuserid("张三"));
            // A name with no user gives 0 from Getuserid but null from Getusername.
            Assert.Equal(0, bll.Getuserid("nobody"));
            Assert.Equal(added, bll.GetUserOrEmail("zs@example.com").Id);
            Assert.Null(bll.Getusername("nobody"));
        }

        [Fact]
        public void OrderIsReadBackAsWritten()
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            // The user and team ids point at no rows. The order is still written and read back, so
            // Add does not check them.
            int id = bll.Add(new Maticsoft.Model.Order { User_id = 9003, Team_id = 9004, Quantity = 2, Price = 9.9m, Origin = 19.8m, State = "unpay", Realname = "李四", Express = "Y", Pay_id = "rt-order", Create_time = new DateTime(2026, 2, 3, 4, 5, 6) });
            Maticsoft.Model.Order order = bll.GetModel(id);
            Assert.Equal(new object[] { 9003, 9004, 2, 9.9m, 19.8m, "unpay", "李四", "Y", new DateTime(2026, 2, 3, 4, 5, 6) },
                new object[] { order.User_id, order.Team_id, order.Quantity, order.Price, order.Origin, order.State, order.Realname, order.Express, order.Create_time });
            // GetOrderid finds the order by its pay id.
            Assert.Equal(id, bll.GetOrderid("rt-order").Id);
        }

        [Fact]
        public void SystemIsReadBackAsWritten()
        {
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();
            // Row 1 must already exist in the schema. It is copied under id 2 with a few fields
            // changed, so Add has to write the Id it is given.
            Maticsoft.Model.System model = bll.GetModel(1);
            model.Id = 2;
            model.sitename = "第二站";
            model.partnerdown = 1;
            model.Siteversion = 4.1m;
            bll.Add(model);
            Maticsoft.Model.System read = bll.GetModel(2);
            Assert.Equal(new object[] { "第二站", (int?)1, 4.1m, model.abbreviation, false },
                new object[] { read.sitename, read.partnerdown, read.Siteversion, read.abbreviation, read.MailSSL });
            // The settings page saves through Update, which is also what writes MailSSL.
            read.MailSSL = true;
            bll.Update(read);
            Assert.True(bll.GetModel(2).MailSSL);
        }

        [Theory]
        [InlineData("dl-city", true)]
        [InlineData("dl-none", false)]
        [InlineData("dl'city", false)]
        public void GetCityGivesTheIdOfTheCityWithThatEnameOrZero(string ename, bool found)
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            // The city is added only when absent, so the three cases share one row and Single
            // below never sees a duplicate.
            if (bll.Get_city("dl-city") == 0) bll.Add(new Maticsoft.Model.Category { Zone = "city", Name = "城", Ename = "dl-city", Display = "Y" });
            int expected = found ? bll.GetModelList("Ename='dl-city'").Single().Id : 0;
            // An unknown ename and one containing a quote both give 0 rather than an error.
            Assert.Equal(expected, bll.Get_city(ename));
        }

        [Fact]
        public void PayingAnOrderTakesTheRestFromTheBalanceTipsTheCouponDealAndIsNotRepeated()
        {
            // The second user's unpaid order on the same deal checks that paying one order gives
            // no coupons to another order.
            int user = AddUser("dl-payer", 100m), other = AddUser("dl-waiting", 0m);
            int team = AddTeam("dl-coupon-deal", "coupon", 2, "N");
            int unpaid = AddOrder(other, team, 1, 15m, "dl-unpaid");
            int order = AddOrder(user, team, 2, 30m, null);
            // Built in the same form as the recharge pay id: deal, user and order ids followed by
            // a number, separated by "as".
            string payid = team + "as" + user + "as" + order + "as101010";

            // The order's origin is 30 and 10 is paid online, so 20 is taken from the balance: 100
            // − 20 = 80, with Money 10 and Credit 20 on the order.
            Maticsoft.BLL.Order.Updateorder(payid, "10", "alipay");
            // The same call again must change nothing; every assertion below holds only for a
            // single payment.
            Maticsoft.BLL.Order.Updateorder(payid, "10", "alipay");

            Maticsoft.Model.UserInfo payer = new Maticsoft.BLL.UserInfo().GetModel(user);
            Assert.Equal(80m, payer.Money);
            // Newbie was "N" from AddUser and becomes "C" after the paid order.
            Assert.Equal("C", payer.Newbie);
            Maticsoft.Model.Order paid = new Maticsoft.BLL.Order().GetModel(order);
            Assert.Equal(new object[] { "pay", 10m, 20m, payid }, new object[] { paid.State, paid.Money, paid.Credit, paid.Pay_id });
            Maticsoft.Model.Team deal = new Maticsoft.BLL.Team().GetModel(team);
            // Quantity 2 brings Now_number to 2, which equals Min_number 2, so the deal turns to
            // "success". The unpaid order's quantity is not counted.
            Assert.Equal(2, deal.Now_number);
            Assert.Equal("success", deal.State);
            Maticsoft.BLL.Coupon coupons = new Maticsoft.BLL.Coupon();
            // The coupon deal gives one unconsumed coupon per unit bought, here 2.
            Assert.Equal(2, coupons.GetModelList("Order_id=" + order + " and User_id=" + user + " and Consume='N'").Count);
            Assert.Empty(coupons.GetModelList("Order_id=" + unpaid));
            // A single expense record for the full 30, despite the second Updateorder call.
            Assert.Single(new Maticsoft.BLL.Flow().GetModelList("User_id=" + user + " and Direction='expense' and Action='buy' and Money=30"));
        }

        [Fact]
        public void ARechargeCreditsTheBalanceOnceAndIsRecorded()
        {
            int user = AddUser("dl-charger", 5m);
            // With deal and order ids of 0, the payment is handled as a recharge; the Pay row
            // below keeps Order_id 0.
            string payid = "0as" + user + "as0as121212";
            Maticsoft.BLL.Order.Updateorder(payid, "50", "alipay");
            Maticsoft.BLL.Order.Updateorder(payid, "50", "alipay");
            // 5 plus 50 credited once gives 55; a second credit would have given 105.
            Assert.Equal(55m, new Maticsoft.BLL.UserInfo().GetModel(user).Money);
            Assert.Equal(0, new Maticsoft.BLL.Pay().GetModel(payid).Order_id);
            Assert.Single(new Maticsoft.BLL.Flow().GetModelList("User_id=" + user + " and Direction='income' and Action='charge'"));
            Assert.False(Maticsoft.BLL.Order.GetPayType(payid));
        }

        [Theory]
        [InlineData(10, 30, 20)]
        [InlineData(40, 30, 30)]
        public void ThePayPriceIsWhatTheBalanceDoesNotCover(int balance, int origin, int price)
        {
            string payid = "dl-price-" + balance;
            // Team 0 and a user named after the pay id. A balance of 10 against 30 gives 20 (30 −
            // 10), while a balance of 40 that covers all of 30 gives the full 30 rather than 0.
            AddOrder(AddUser(payid, balance), 0, 1, origin, payid);
            Assert.Equal(price, Maticsoft.BLL.Order.GetPayPrice(payid));
            // An unknown pay id throws exactly System.Exception, which is the type Assert.Throws
            // requires.
            Assert.Throws<Exception>(() => Maticsoft.BLL.Order.GetPayPrice("dl-no-such-payid"));
        }

        [Fact]
        public void ACouponIsConsumedOnceWithItsTimeKeptThroughLaterUpdates()
        {
            Maticsoft.BLL.Coupon bll = new Maticsoft.BLL.Coupon();
            DateTime now = DateTime.Now;
            bll.Add(new Maticsoft.Model.Coupon { Id = "dlcoupon0001", Secret = "123456", Consume = "N", Team_id = 9001, Order_id = 9001, Create_time = now, Sms_time = now, Expire_time = now.AddDays(1) });
            // isEnable stays false until updatebycid marks the coupon consumed with "Y".
            Assert.False(bll.isEnable("dlcoupon0001"));
            Assert.Null(bll.GetModel("dlcoupon0001").Start_time);
            // Sets the consume time and state. The full Update below must carry Consume_time
            // through unchanged while it writes the new Sms count.
            bll.updatebycid("dlcoupon0001", "127.0.0.1", new DateTime(2026, 7, 8, 9, 10, 11), "Y");
            Maticsoft.Model.Coupon coupon = bll.GetModel("dlcoupon0001");
            coupon.Sms += 1;
            bll.Update(coupon);
            Assert.True(bll.isEnable("dlcoupon0001"));
            Assert.Equal(new object[] { new DateTime(2026, 7, 8, 9, 10, 11), 1 }, new object[] { bll.GetModel("dlcoupon0001").Consume_time, bll.GetModel("dlcoupon0001").Sms });
            // isTime and getStart_time take only a time: one second before now gives false, and
            // one hour ahead gives true.
            Assert.False(bll.isTime(now.AddSeconds(-1)));
            Assert.True(bll.getStart_time(now.AddHours(1)));
        }

        [Fact]
        public void DeletingAnOrderDeletesItsDetails()
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            Maticsoft.BLL.orderdetail details = new Maticsoft.BLL.orderdetail();
            // User 1 and team 0 with no pay id; the details are tied to the order only by its id.
            int order = AddOrder(1, 0, 0, 8m, null);
            details.Add(new Maticsoft.Model.orderdetail { Order_id = order, Teamid = 1, Num = 1, Teamprice = 8m });
            details.Add(new Maticsoft.Model.orderdetail { Order_id = order, Teamid = 2, Num = 2, Teamprice = 4m });
            Assert.Equal(new[] { 1, 2 }, details.Searchorderdetail(order).Select(d => d.Teamid).OrderBy(t => t).ToArray());
            // Delete removes the order and its orderdetail rows, so both lookups below come back
            // empty.
            bll.Delete(order);
            Assert.Null(bll.GetModel(order));
            Assert.Empty(details.Searchorderdetail(order));
        }

        [Fact]
        public void TheSideAdsAreTheVisibleOnesRunningTodayWholeDays()
        {
            Maticsoft.BLL.Location bll = new Maticsoft.BLL.Location();
            DateTime today = DateTime.Today;
            Func<string, int, int, DateTime, DateTime, Maticsoft.Model.Location> ad = (name, location, visibility, begin, end) => new Maticsoft.Model.Location
            {
                locationname = name, location = location, visibility = visibility, type = 0, image = "/upfile/" + name + ".gif", pageurl = "http://127.0.0.1/" + name,
                decpriction = "", height = "60", Begintime = begin, Endtime = end, createdate = today
            };
            // Begins at 23:00 today and ends one second after midnight, before it begins. It is
            // still shown, so the dates are compared as whole days.
            bll.Add(ad("dl-ad-today", 2, 1, today.AddHours(23), today.AddSeconds(1)));
            // Ends one second before today, so it is left out. The hidden ad and the one at
            // location 1 are left out too.
            bll.Add(ad("dl-ad-ended", 2, 1, today.AddDays(-3), today.AddSeconds(-1)));
            bll.Add(ad("dl-ad-hidden", 2, 0, today, today.AddDays(1)));
            bll.Add(ad("dl-ad-top", 1, 1, today, today.AddDays(1)));
            // Only dl-ad-today may appear, in an exact string that includes the double space
            // before target.
            Assert.Equal("<div class=\"sbox side-business\"><div class=\"sbox-content\"><div class=\"tip\"><a href='http://127.0.0.1/dl-ad-today'  target='_blank'><img src='/upfile/dl-ad-today.gif'></a></div></div></div>",
                Maticsoft.BLL.Location.Getimg());
        }

        [Theory]
        [InlineData(25, 2, 3)]
        [InlineData(20, 2, 2)]
        [InlineData(0, 1, 0)]
        public void TheMoneyRecordPagerLinksEveryPageAndMarksTheCurrentOne(int count, int current, int pages)
        {
            // At 10 per page, 25 records give 3 pages, 20 give exactly 2 and 0 give none. Each
            // page is one "<LI" element, counted by splitting the HTML on it.
            string html = new Maticsoft.BLL.Flow().GetflowPageStr(count, current, 10);
            Assert.Equal(pages, html.Split(new[] { "<LI" }, StringSplitOptions.None).Length - 1);
            // The current page's item has class current and links to index.aspx with its own
            // number. With no pages, nothing is marked.
            Assert.Equal(pages > 0, html.Contains("<LI class=current><a href='index.aspx?pgnum=" + current + "'>"));
        }

        [Fact]
        public void AMoneyRecordRowShowsTheUserTheOperatorAndThePaymentEscaped()
        {
            // A name containing markup checks that GetContent HTML-escapes it in both the email
            // and the name column.
            int user = AddUser("<b>dl-flow</b>", 0m), admin = AddUser("dl-admin", 0m);
            AddOrder(user, 0, 1, 1m, "dl-flow-pay");
            // The "store" action shows its Chinese label, the amount 9 and the admin's name in the
            // operator column.
            string store = Maticsoft.BLL.Flow.GetContent(user, "store", 9m, admin, DateTime.Now, "", 1).ToString();
            Assert.StartsWith("<tr><td width='200'>&lt;b&gt;dl-flow&lt;/b&gt;@example.com/&lt;b&gt;dl-flow&lt;/b&gt;</td><td width='100'>线下充值</td><td width='160'>9</td><td width='200'>dl-admin</td>", store);
            // Row 2 gets class alt on its tr, unlike rows 1 and 3. The charge action with a pay id
            // shows the order's service, alipay from AddOrder, by its display name.
            string charge = Maticsoft.BLL.Flow.GetContent(user, "charge", 9m, 0, DateTime.Now, "dl-flow-pay", 2).ToString();
            Assert.StartsWith("<tr class='alt'>", charge);
            Assert.Contains("<td width='200'>" + Utils.WebSiteHelper.GetPayCnName(Utils.WebSiteHelper.GetPayType("alipay")) + "</td>", charge);
            // User id −1 matches no user, so the first cell is empty.
            Assert.StartsWith("<tr><td></td>", Maticsoft.BLL.Flow.GetContent(-1, "store", 9m, 0, DateTime.Now, "", 3).ToString());
        }

        [Fact]
        public void ATopicListedAfterAReplyKeepsItsLastReplyTimeApartFromItsCreationTime()
        {
            Maticsoft.BLL.topic bll = new Maticsoft.BLL.topic();
            DateTime created = new DateTime(2026, 1, 2, 3, 4, 5);
            // Only Last_time is given, yet the listed Create_time below must equal this value.
            int id = bll.Add(new Maticsoft.Model.topic { Title = "dl-topic", Content = "c", Last_time = created });
            // update changes the topic's last time. The list must then show that new value, and
            // not the creation time.
            bll.update(id);
            Maticsoft.Model.topic listed = bll.GetModelList("id=" + id).Single();
            Assert.Equal(created, listed.Create_time);
            // Compared through ToString, so only the formatted values have to match.
            Assert.Equal(bll.GetModel(id).Last_time.ToString(), listed.Last_time.ToString());
        }
    }
}
