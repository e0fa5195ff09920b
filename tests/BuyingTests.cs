/*
 * Drives buying on the running site as a user does, from deal and cart pages through vouchers,
 * payment, orders, coupons, reviews and a survey. Deals, vouchers, balances and survey questions
 * are put in place by SQL through the shared fixture, and the pages' answers and the database rows
 * are then checked. Each test makes its own users and deals, so tests sharing the "Site"
 * collection do not meet. Most tests end by checking that another user can neither use, see nor
 * change what the first one owns.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Buying on the running site: single deals, the cart, the balance, orders, coupons,
    /// reviews and the survey, each job driven from the deal pages as a user does.</summary>
    [Collection("Site")]
    public class BuyingTests
    {
        readonly SiteFixture site;
        public BuyingTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName(string prefix) { return SiteFixture.NewName(prefix); }

        /// <summary>A new user, signed up and logged in, with the given balance.</summary>
        Browser User(decimal money = 0)
        {
            Browser b = site.User();
            // The balance is set outright, so User(0) has nothing to pay with and the balance
            // payments in these tests are refused.
            site.Sql("update [User] set Money=@p1 where Id=@p0", b.Id, money);
            return b;
        }

        /// <summary>A deal open from yesterday until endDays from now, reached at one buyer.</summary>
        int Deal(string type, string delivery, int price, int max, int per, int endDays, int card = 0, int fare = 0)
        {
            // per is the most one user may buy, max the total for sale, card the largest voucher
            // credit an order may use, and fare the delivery charge; a negative endDays makes a
            // deal already over.
            return site.Deal("Team_price", price, "Market_price", price, "Per_number", per, "Max_number", max, "Card", card, "Fare", fare,
                "Delivery", delivery, "Team_type", type, "End_time", DateTime.Now.AddDays(endDays));
        }

        string Card(int credit)
        {
            string id = NewName("v");
            // The voucher is unused (consume 'N'), valid from yesterday for 30 days and bound to
            // no partner or deal, so it fits any order whose deal allows vouchers.
            site.Sql("insert into Card(Id,Code,Partner_id,Team_id,Order_id,Credit,consume,Begin_time,End_time) values(@p0,'c',0,0,0,@p1,'N',@p2,@p3)",
                id, credit, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30));
            return id;
        }

        [Fact]
        public void SingleDealWithinLimitsVoucherAndAnonymousBuyerFinishingAfterLogIn()
        {
            // limited allows 2 per user and a 5 voucher credit; closed has ended and sells none;
            // express is a delivery deal with a fare of 8.
            int limited = Deal("normal", "coupon", 10, 5, 2, 5, card: 5), closed = Deal("normal", "coupon", 10, 0, 0, -1),
                express = Deal("seconds", "express", 20, 0, 0, 5, fare: 8);
            string card = Card(8);
            Browser b = User();
            int uid = b.Id;
            // Adding a normal coupon deal to the cart sends the buyer straight to that deal's buy
            // page.
            b.Get("/ajax/car.aspx?id=" + limited);
            Assert.Equal("/team/buy.aspx?id=" + limited, b.Url);
            b.PostBack(b.Url, "quantity", "3", "btnBuy", "确认无误，购买");
            Assert.Contains("您购买本单产品的数量已经达到上限", b.Body);
            int order = b.Buy(limited, 2);
            // A different user tries the voucher on this order first; that attempt must not use it
            // up, since the owner's attempt next succeeds.
            User().PostBack("/order/check.aspx", "order_id", order.ToString(), "cardcode", card, "submit", "确认使用");
            b.PostBack(b.Url, "cardcode", card, "submit", "确认使用");
            Assert.Contains("代金券使用成功", b.Body);
            // Worked case: 2 × 10 = 20, and the 8 voucher is capped at the deal's allowance of 5,
            // so Origin is 20 - 5 = 15.
            Assert.Equal(15m, site.Sql("select Origin from [Order] where Id=@p0 and User_id=@p1 and State='unpay'", order, uid));
            b.PostBack(b.Url, "paytype", "alipay", "btnPay", "确认订单，付款");
            Assert.Equal("/order/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            // The payment id is built as deal, user and order joined by "as", followed by a
            // further part the like pattern leaves open.
            Assert.Equal("alipay", site.Sql("select Service from [Order] where Id=@p0 and Pay_id like @p1", order, limited + "as" + uid + "as" + order + "as%"));
            b.Get("/team/buy.aspx?id=" + closed);
            Assert.Equal("/index.aspx", b.Url);
            Assert.Contains("该项目已过期或已卖光，不能支付！", b.Body);

            Browser anonymous = new Browser(site);
            // An anonymous buyer must first give delivery details for an express deal, then is
            // sent to log in.
            anonymous.PostBack("/team/buy.aspx?id=" + express, "quantity", "2", "btnBuy", "确认无误，购买");
            Assert.Contains("请填写收货人信息", anonymous.Body);
            anonymous.PostBack("/team/buy.aspx?id=" + express, "quantity", "2", "realname", "R", "mobile", "139", "address", "Road 1, A", "btnBuy", "确认无误，购买");
            Assert.Equal("/account/login.aspx", anonymous.Url);
            // Logging in with the pending purchase finishes the order under that account: 2 × 20 +
            // 8 fare = 48.
            site.LogIn(b.Name, "pw" + b.Name, anonymous);
            Assert.StartsWith("/order/check.aspx?id=", anonymous.Url);
            Assert.Equal(48m, site.Sql("select Origin from [Order] where Team_id=@p0 and User_id=@p1 and Address='Road 1, A'", express, uid));
        }

        [Fact]
        public void CartCheckoutWithVoucherPerLineAndShippingTemplate()
        {
            int goods = Deal("goods", "express", 30, 0, 0, 5, card: 4, fare: 6), templated = Deal("goods", "express", 15, 0, 0, 5, fare: 10);
            string province = NewName("p"), card = Card(8);
            site.Sql("insert into farecitys(pid,name) values(0,@p0)", province);
            int template = site.Insert("insert into faretemplate(name,value) values('t','')");
            // The province's template row and the templated deal's freighttype tie that deal's
            // fare to the new province.
            site.Sql("insert into faretemplate_details(templateid,cityname,onefare,number,fareadd) values(@p0,@p1,12,1,2); update Team set freighttype=@p0 where Id=@p2", template, province, templated);
            Browser b = User();
            // Goods deals go into the cart and end on the cart page; the second call sets the
            // templated line to 3 units.
            b.Get("/ajax/car.aspx?id=" + goods);
            b.Get("/ajax/car.aspx?id=" + templated);
            Assert.Equal("/shopcart/show.aspx", b.Url);
            Assert.Contains("toal();", b.Get("/ajax/car.aspx?proid=" + templated + "&num=3"));
            b.PostBack("/shopcart/show.aspx", "buy2", "确认无误，去结算");
            Assert.StartsWith("/shopcart/confirmation.aspx?orderid=", b.Url);
            string confirm = b.Url, order = confirm.Substring(confirm.IndexOf('=') + 1);
            Assert.Contains("value='" + province + "'", b.Get("/ajax/citylist.aspx?pid=0"));
            // For the three templated units in this province the fare comes to 16.00.
            Assert.Equal("16.00", b.Get("/ajax/getfare.aspx?id=" + order + "&city=" + Uri.EscapeDataString(province)));

            object line = site.Sql("select Id from orderdetail where Order_id=@p0 and Teamid=@p1", int.Parse(order), goods);
            Assert.Contains("name=\\\"cardcode\\\"", b.Get("/ajax/coupon.aspx?action=card&orderid=" + order + "&detailid=" + line));
            Browser stranger = User();
            // Both browsers post with the confirmation page as referer, as the per-line voucher
            // dialog does; the stranger's attempt must not use the voucher.
            stranger.Referer = b.Referer = confirm;
            stranger.Post("/UserControls/shopcart.aspx?detailid=" + line, "order_id", order, "cardcode", card, "submit", "确认使用");
            Assert.Contains("代金券使用成功", b.Post("/UserControls/shopcart.aspx?detailid=" + line, "order_id", order, "cardcode", card, "submit", "确认使用"));
            b.Referer = null;
            b.PostBack(confirm, "realname", "R", "mobile", "139", "address", "Road", "zipcode", "1", "btnadd", "确认订单，付款");
            // Without a province the order is refused with a prompt to choose a city.
            Assert.Contains("友情提示：请选择城市", b.Body);
            b.PostBack(confirm, "realname", "R", "mobile", "139", "province", province, "address", "Road", "zipcode", "1", "btnadd", "确认订单，付款");
            Assert.Equal("/shopcart/Service.aspx?orderid=" + order, b.Url);
            // Worked case: 30 + 3 × 15 + 16 fare = 91, less the voucher's 8 capped at the goods
            // line's allowance of 4, gives 87.
            Assert.Equal(87m, site.Sql("select Origin from [Order] where Id=@p0", int.Parse(order)));
            b.PostBack(b.Url, "paytype", "tenpay", "btnadd", "确认订单，付款");
            Assert.Equal("/shopcart/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            Assert.Equal("tenpay", site.Sql("select Service from [Order] where Id=@p0", int.Parse(order)));
            // The buyer's balance is zero, so paying from it is refused.
            Assert.Contains("您的账户余额不足", b.Post(b.Url, "pay", "使用账户余额支付"));
            // Another user posting different details to this confirmation page must leave the
            // order's name unchanged.
            User().PostBack(confirm, "realname", "X", "mobile", "138", "province", province, "address", "Elsewhere", "zipcode", "2", "btnadd", "确认订单，付款");
            Assert.Equal("R", site.Sql("select Realname from [Order] where Id=@p0", int.Parse(order)));
        }

        [Fact]
        public void BalancePaysWhenItCoversTheOrderAndShowsInTheRecords()
        {
            int deal = Deal("normal", "coupon", 10, 0, 0, 5);
            Browser b = User(100), p = User();
            int rich = b.Id;
            int order = b.Buy(deal, 1);
            b.PayFromBalance(order);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=@p0", order));
            // Paying 10 from a balance of 100 leaves 90, shown on the credit page with the deal's
            // title.
            Assert.Equal(90m, site.Sql("select Money from [User] where Id=@p0", rich));
            b.Get("/credit/index.aspx");
            Assert.Contains("<span id=\"user-money\">90</span>", b.Body);
            Assert.Contains(Convert.ToString(site.Sql("select Title from Team where Id=@p0", deal)), b.Body);
            // The top-up form's order id has zeros for deal and order around the user's id; the
            // charge page echoes the fee of 50.
            string charge = Regex.Match(b.Body, "name=\"orderid\" value=\"(0as" + rich + "as0as\\d+)\"").Groups[1].Value;
            Assert.Contains("<span id=\"charge-money\">50</span>", b.Get("/order/charge.aspx?fee=50&paytype=alipay&orderid=" + charge));

            int unpaid = p.Buy(deal, 1);
            // Confirming without a payment type is refused, and the balance payment then fails,
            // leaving the order unpaid.
            p.PostBack(p.Url, "btnPay", "确认订单，付款");
            Assert.Contains("请您选择支付方式", p.Body);
            p.PostBack("/order/check.aspx?id=" + unpaid, "paytype", "alipay", "btnPay", "确认订单，付款");
            Assert.Contains("您的账户余额不足", p.Post(p.Url, "pay", "使用账户余额支付"));
            Assert.Equal("unpay", site.Sql("select State from [Order] where Id=@p0", unpaid));
        }

        [Fact]
        public void OrdersListedByStateViewedByTheirOwnerAndOnlyUnpaidOnesDeleted()
        {
            int first = Deal("normal", "coupon", 10, 0, 0, 5), second = Deal("normal", "coupon", 12, 0, 0, 5);
            // A balance of 10 pays the first deal at 10, and the second order at 12 stays unpaid.
            Browser b = User(10), other = User();
            int paid = b.Buy(first, 1), unpaid = b.Buy(second, 1);
            b.PayFromBalance(paid);
            b.Get("/order/index.aspx");
            Assert.Contains("view.aspx?id=" + paid + "\"", b.Body);
            Assert.Contains("view.aspx?id=" + unpaid + "\"", b.Body);
            // The unpay filter hides the paid order and links the unpaid one to its check page for
            // payment.
            b.Get("/order/index.aspx?pay=unpay");
            Assert.DoesNotContain("view.aspx?id=" + paid + "\"", b.Body);
            Assert.Contains("check.aspx?id=" + unpaid + "\"", b.Body);
            b.Get("/order/view.aspx?id=" + paid);
            Assert.Contains("交易成功", b.Body);
            other.Get("/order/view.aspx?id=" + paid);
            // Another user opening the order is sent back to the home page.
            Assert.Equal("/index.aspx", other.Url);
            b.Get("/order/index.aspx?teamid=" + first + "&orderid=" + paid);
            // Deleting needs the deal and order ids; a paid order is refused, and an unpaid one is
            // set to cancel rather than removed.
            Assert.Contains("当前项目订单已付款或者不存在，无法删除", b.Body);
            b.Get("/order/index.aspx?teamid=" + second + "&orderid=" + unpaid);
            Assert.Contains("友情提示：删除成功", b.Body);
            Assert.Equal("cancel", site.Sql("select State from [Order] where Id=@p0", unpaid));
        }

        [Fact]
        public void CouponsOfAPaidOrderListedPrintedAndResentBySmsToTheirOwnerOnly()
        {
            // An interval of 0 lets a coupon's SMS be re-sent without waiting.
            using (site.Settings("smsuser", "corp", "smspass", "pw", "smsinterval", "0"))
            {
                int deal = Deal("normal", "coupon", 10, 0, 0, 5);
                Browser b = User(20), other = User();
                int unpaid = other.Buy(deal, 1);
                // Two units paid from 20 yield two coupons; the other user's unpaid order has
                // none.
                b.PayFromBalance(b.Buy(deal, 2));
                Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Coupon where Order_id=@p0", unpaid)));
                b.Get("/coupon/index.aspx");
                MatchCollection ids = Regex.Matches(b.Body, "print.aspx\\?couponid=(\\w+)");
                Assert.Equal(2, ids.Count);
                string coupon = ids[0].Groups[1].Value, secret = Convert.ToString(site.Sql("select Secret from Coupon where Id=@p0", coupon));
                Assert.Contains(secret, b.Get("/coupon/print.aspx?couponid=" + coupon));
                // The coupon's secret shows on the print page only for its owner.
                Assert.DoesNotContain(secret, other.Get("/coupon/print.aspx?couponid=" + coupon));
                // Both coupons are unused, so the consumed filter lists none.
                Assert.DoesNotContain("couponid=", b.Get("/coupon/index.aspx?consum=Y"));
                int before = site.Sms().Count;
                Assert.Contains("已发送", b.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                Assert.Contains("非法下载", other.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                string sent = Assert.Single(site.Sms(before));
                // Each logged SMS is tab-separated with the SMS user first and the mobile second;
                // 13900000000 is the mobile the fixture gives new users.
                Assert.StartsWith("corp\t13900000000\t", sent);
                Assert.Contains(coupon, sent);
            }
        }

        [Fact]
        public void NoticeSmsTextsEachCouponDealBuyerAtTheMobileOfTheirAccount()
        {
            int deal = Deal("normal", "coupon", 10, 0, 0, 5);
            string[] mobiles = { "13755550001", "13755550002" };
            foreach (string mobile in mobiles)
            {
                Browser b = User(10);
                site.Sql("update [User] set Mobile=@p1 where Id=@p0", b.Id, mobile);
                // Each buyer gets their own mobile before paying, so the notice must reach both
                // numbers.
                b.PayFromBalance(b.Buy(deal, 1));
            }
            int before = site.Sms().Count;
            using (site.Settings("smsuser", "corp", "smspass", "pw"))
            {
                Browser a = site.User("{team}");
                // Each call texts one buyer and answers with the script for the next one, so nid=0
                // leads to index 1 and nid=1 to index 2.
                Assert.Contains("X.misc.noticesms(" + deal + ",1)", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=0"));
                Assert.Contains("X.misc.noticesms(" + deal + ",2)", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=1"));
            }
            // The recipients, taken from the second field of each logged line, must match the
            // buyers' mobiles in buying order.
            Assert.Equal(mobiles, site.Sms(before).ConvertAll(l => l.Split('\t')[1]));
        }

        [Fact]
        public void ReviewsOnlyForPaidDealsAndOncePerDeal()
        {
            int deal = Deal("normal", "coupon", 10, 0, 0, 5);
            Browser b = User(10), other = User();
            int uid = b.Id, stranger = other.Id;
            int order = b.Buy(deal, 1);
            b.PayFromBalance(order);
            b.Get("/buy/Open_list_comments.aspx?Id=" + order);
            string link = "/ajax/list_comments.aspx?Id=" + deal + "&uid=" + uid;
            // The buyer's paid order page links to the review dialog by a relative path.
            Assert.Contains(".." + link, b.Body);
            Assert.Contains("\"type\":\"dialog\"", b.Get(link));
            // Another user posting with this buyer's uid must not store anything, as the next
            // check finds only the owner's text.
            other.Get(link + "&content=x");
            Assert.Contains("refresh", b.Get(link + "&content=" + Uri.EscapeDataString("很好")));
            Assert.Equal("很好", site.Sql("select comment from userreview where user_id=@p0 and team_id=@p1", uid, deal));
            b.Get(link + "&content=again");
            // A second review of the same deal is refused with an already-reviewed message.
            Assert.Contains("您已经评论过此项目", b.Get("/buy/Send_list_comments.aspx"));
            other.Get("/ajax/list_comments.aspx?Id=" + deal + "&uid=" + stranger + "&content=x");
            // A user who never bought the deal is refused.
            Assert.Contains("您没有购买过此项目，不能评论", other.Get("/buy/Send_list_comments.aspx"));
        }

        [Fact]
        public void SurveyStoresEveryAnsweredQuestionOncePerUser()
        {
            // One radio question has an option with a text input, and one checkbox question has
            // two plain options.
            int radio = site.Insert("insert into vote_question(Title,Type,is_show,[order]) values(@p0,'radio',1,2)", NewName("q"));
            int check = site.Insert("insert into vote_question(Title,Type,is_show,[order]) values(@p0,'checkbox',1,1)", NewName("q"));
            string option = "insert into vote_options(question_id,name,is_br,is_input,is_show,[order]) values(@p0,'o',0,@p1,1,1)";
            int other = site.Insert(option, radio, 1), food = site.Insert(option, check, 0), film = site.Insert(option, check, 0);
            Browser b = User();
            int uid = b.Id;
            b.Get("/vote/index.aspx");
            Assert.Contains("name=\"op" + check + "\"", b.Body);
            // Each q names a question answered, each op{question} an option chosen, and
            // txt{option} the text of an input option.
            string[] answers = { "q", radio.ToString(), "q", check.ToString(), "op" + radio, other.ToString(), "txt" + other, "ads",
                "op" + check, food.ToString(), "op" + check, film.ToString(), "submit", "提交" };
            b.PostBack("/vote/index.aspx", answers);
            Assert.Contains("您的调查结果已提交！", b.Body);
            // Three answer rows are stored, one radio plus two checkbox, keyed by the user's id
            // along with the typed text.
            Assert.Equal(3, Convert.ToInt32(site.Sql("select count(*) from vote_feedback_question where feedback_id=@p0", uid)));
            Assert.Equal("ads", site.Sql("select value from vote_feedback_input where feedback_id=@p0", uid));
            // Sending the same answers again is refused, leaving one survey record for the user.
            b.PostBack("/vote/index.aspx", answers);
            Assert.Contains("您已经参与过调查!", b.Body);
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from vote_feedback where User_id=@p0", uid)));
        }
    }
}
