using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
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

        object Sql(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(site.ConnectionString))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        static string NewName(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 9); }

        /// <summary>A new user, signed up and logged in, with the given balance.</summary>
        Browser User(out int id, out string name, decimal money = 0)
        {
            name = NewName("k");
            Browser b = new Browser(site);
            b.PostBack("/account/signup.aspx", "email", name + "@example.com", "username", name, "password", "pw" + name,
                "passwordconfirm", "pw" + name, "mobile", "13900000000", "city", "0", "loginsubmit", "注册");
            Sql("update [User] set Money=@p1 where Username=@p0", name, money);
            id = Convert.ToInt32(Sql("select Id from [User] where Username=@p0", name));
            return b;
        }

        /// <summary>A deal open from yesterday until endDays from now, reached at one buyer.</summary>
        int Deal(string type, string delivery, int price, int max, int per, int endDays, int card = 0, int fare = 0)
        {
            return Convert.ToInt32(Sql("insert into Team(User_id,Title,Summary,Team_price,Market_price,Product,Per_number,Min_number,Max_number,Now_number,Image," +
                "Card,Fare,Farefree,Delivery,Team_type,Expire_time,Begin_time,End_time,start_time,Detail,Notice,Bulletin,Conduser,Buyonce) values" +
                "(1,@p0,'',@p1,@p1,@p0,@p2,1,@p3,0,'',@p4,@p5,0,@p6,@p7,@p8,@p9,@p10,@p9,'','','','N','N'); select @@IDENTITY",
                NewName("deal"), price, per, max, card, fare, delivery, type, DateTime.Now.AddDays(30), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(endDays)));
        }

        string Card(int credit)
        {
            string id = NewName("v");
            Sql("insert into Card(Id,Code,Partner_id,Team_id,Order_id,Credit,consume,Begin_time,End_time) values(@p0,'c',0,0,0,@p1,'N',@p2,@p3)",
                id, credit, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(30));
            return id;
        }

        /// <summary>Buys a single deal through /team/buy.aspx; returns the order /order/check.aspx shows.</summary>
        static int Buy(Browser b, int deal, int quantity)
        {
            b.PostBack("/team/buy.aspx?id=" + deal, "quantity", quantity.ToString(), "btnBuy", "确认无误，购买");
            Assert.StartsWith("/order/check.aspx?id=", b.Url);
            return int.Parse(b.Url.Substring(b.Url.IndexOf('=') + 1));
        }

        /// <summary>Confirms the order (balance when it covers it) and presses the balance button on the pay page.</summary>
        static void PayFromBalance(Browser b, int order)
        {
            b.PostBack("/order/check.aspx?id=" + order, "btnPay", "确认订单，付款");
            Assert.Equal("/order/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            b.Post(b.Url, "pay", "使用账户余额支付");
        }

        [Fact]
        public void SingleDealWithinLimitsVoucherAndAnonymousBuyerFinishingAfterLogIn()
        {
            int limited = Deal("normal", "coupon", 10, 5, 2, 5, card: 5), closed = Deal("normal", "coupon", 10, 0, 0, -1),
                express = Deal("seconds", "express", 20, 0, 0, 5, fare: 8);
            string card = Card(8);
            int uid; string name;
            Browser b = User(out uid, out name);
            b.Get("/ajax/car.aspx?id=" + limited);
            Assert.Equal("/team/buy.aspx?id=" + limited, b.Url);
            b.PostBack(b.Url, "quantity", "3", "btnBuy", "确认无误，购买");
            Assert.Contains("您购买本单产品的数量已经达到上限", b.Body);
            int order = Buy(b, limited, 2);
            b.PostBack(b.Url, "cardcode", card, "submit", "确认使用");
            Assert.Contains("代金券使用成功", b.Body);
            Assert.Equal(15m, Sql("select Origin from [Order] where Id=@p0 and User_id=@p1 and State='unpay'", order, uid));
            b.PostBack(b.Url, "paytype", "alipay", "btnPay", "确认订单，付款");
            Assert.Equal("/order/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            Assert.Equal("alipay", Sql("select Service from [Order] where Id=@p0 and Pay_id like @p1", order, limited + "as" + uid + "as" + order + "as%"));
            b.Get("/team/buy.aspx?id=" + closed);
            Assert.Equal("/index.aspx", b.Url);
            Assert.Contains("该项目已过期或已卖光，不能支付！", b.Body);

            Browser anonymous = new Browser(site);
            anonymous.PostBack("/team/buy.aspx?id=" + express, "quantity", "2", "btnBuy", "确认无误，购买");
            Assert.Contains("请填写收货人信息", anonymous.Body);
            anonymous.PostBack("/team/buy.aspx?id=" + express, "quantity", "2", "realname", "R", "mobile", "139", "address", "Road 1, A", "btnBuy", "确认无误，购买");
            Assert.Equal("/account/login.aspx", anonymous.Url);
            anonymous.PostBack("/account/login.aspx", "email", name, "password", "pw" + name, "loginsubmit", "登录");
            Assert.StartsWith("/order/check.aspx?id=", anonymous.Url);
            Assert.Equal(48m, Sql("select Origin from [Order] where Team_id=@p0 and User_id=@p1 and Address='Road 1, A'", express, uid));
        }

        [Fact]
        public void CartCheckoutWithVoucherPerLineAndShippingTemplate()
        {
            int goods = Deal("goods", "express", 30, 0, 0, 5, card: 4, fare: 6), templated = Deal("goods", "express", 15, 0, 0, 5, fare: 10);
            string province = NewName("p"), card = Card(8);
            Sql("insert into farecitys(pid,name) values(0,@p0)", province);
            int template = Convert.ToInt32(Sql("insert into faretemplate(name,value) values('t',''); select @@IDENTITY"));
            Sql("insert into faretemplate_details(templateid,cityname,onefare,number,fareadd) values(@p0,@p1,12,1,2); update Team set freighttype=@p0 where Id=@p2", template, province, templated);
            int uid; string name;
            Browser b = User(out uid, out name);
            b.Get("/ajax/car.aspx?id=" + goods);
            b.Get("/ajax/car.aspx?id=" + templated);
            Assert.Equal("/shopcart/show.aspx", b.Url);
            Assert.Contains("toal();", b.Get("/ajax/car.aspx?proid=" + templated + "&num=3"));
            b.PostBack("/shopcart/show.aspx", "buy2", "确认无误，去结算");
            Assert.StartsWith("/shopcart/confirmation.aspx?orderid=", b.Url);
            string confirm = b.Url, order = confirm.Substring(confirm.IndexOf('=') + 1);
            Assert.Contains("value='" + province + "'", b.Get("/ajax/citylist.aspx?pid=0"));
            Assert.Equal("16.00", b.Get("/ajax/getfare.aspx?id=" + order + "&city=" + Uri.EscapeDataString(province)));

            object line = Sql("select Id from orderdetail where Order_id=@p0 and Teamid=@p1", int.Parse(order), goods);
            Assert.Contains("name=\\\"cardcode\\\"", b.Get("/ajax/coupon.aspx?action=card&orderid=" + order + "&detailid=" + line));
            Assert.Contains("代金券使用成功", PostFrom(b, confirm, "/UserControls/shopcart.aspx?detailid=" + line, "order_id=" + order + "&cardcode=" + card + "&submit=" + Uri.EscapeDataString("确认使用")));
            b.PostBack(confirm, "realname", "R", "mobile", "139", "address", "Road", "zipcode", "1", "btnadd", "确认订单，付款");
            Assert.Contains("友情提示：请选择城市", b.Body);
            b.PostBack(confirm, "realname", "R", "mobile", "139", "province", province, "address", "Road", "zipcode", "1", "btnadd", "确认订单，付款");
            Assert.Equal("/shopcart/Service.aspx?orderid=" + order, b.Url);
            Assert.Equal(87m, Sql("select Origin from [Order] where Id=@p0", int.Parse(order)));
            b.PostBack(b.Url, "paytype", "tenpay", "btnadd", "确认订单，付款");
            Assert.Equal("/shopcart/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            Assert.Equal("tenpay", Sql("select Service from [Order] where Id=@p0", int.Parse(order)));
        }

        /// <summary>Posts a form as sent from the page at referer (the voucher dialog returns there).</summary>
        string PostFrom(Browser b, string referer, string path, string form)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + site.Port + path);
            req.CookieContainer = b.Cookies;
            req.Method = "POST";
            req.Referer = "http://127.0.0.1:" + site.Port + referer;
            req.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.UTF8.GetBytes(form);
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            using (WebResponse res = req.GetResponse())
            using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                return r.ReadToEnd();
        }

        [Fact]
        public void BalancePaysWhenItCoversTheOrderAndShowsInTheRecords()
        {
            int deal = Deal("normal", "coupon", 10, 0, 0, 5);
            int rich, poor; string name;
            Browser b = User(out rich, out name, 100), p = User(out poor, out name);
            int order = Buy(b, deal, 1);
            PayFromBalance(b, order);
            Assert.Equal("pay", Sql("select State from [Order] where Id=@p0", order));
            Assert.Equal(90m, Sql("select Money from [User] where Id=@p0", rich));
            b.Get("/credit/index.aspx");
            Assert.Contains("<span id=\"user-money\">90</span>", b.Body);
            Assert.Contains(Convert.ToString(Sql("select Title from Team where Id=@p0", deal)), b.Body);
            string charge = Regex.Match(b.Body, "name=\"orderid\" value=\"(0as" + rich + "as0as\\d+)\"").Groups[1].Value;
            Assert.Contains("<span id=\"charge-money\">50</span>", b.Get("/order/charge.aspx?fee=50&paytype=alipay&orderid=" + charge));

            int unpaid = Buy(p, deal, 1);
            p.PostBack(p.Url, "btnPay", "确认订单，付款");
            Assert.Contains("请您选择支付方式", p.Body);
            p.PostBack("/order/check.aspx?id=" + unpaid, "paytype", "alipay", "btnPay", "确认订单，付款");
            p.Post(p.Url, "pay", "使用账户余额支付");
            Assert.Equal("unpay", Sql("select State from [Order] where Id=@p0", unpaid));
        }

        [Fact]
        public void OrdersListedByStateViewedByTheirOwnerAndOnlyUnpaidOnesDeleted()
        {
            int first = Deal("normal", "coupon", 10, 0, 0, 5), second = Deal("normal", "coupon", 12, 0, 0, 5);
            int uid; string name;
            Browser b = User(out uid, out name, 10), other = User(out uid, out name);
            int paid = Buy(b, first, 1), unpaid = Buy(b, second, 1);
            PayFromBalance(b, paid);
            b.Get("/order/index.aspx");
            Assert.Contains("view.aspx?id=" + paid + "\"", b.Body);
            Assert.Contains("view.aspx?id=" + unpaid + "\"", b.Body);
            b.Get("/order/index.aspx?pay=unpay");
            Assert.DoesNotContain("view.aspx?id=" + paid + "\"", b.Body);
            Assert.Contains("check.aspx?id=" + unpaid + "\"", b.Body);
            b.Get("/order/view.aspx?id=" + paid);
            Assert.Contains("交易成功", b.Body);
            other.Get("/order/view.aspx?id=" + paid);
            Assert.Equal("/index.aspx", other.Url);
            b.Get("/order/index.aspx?teamid=" + first + "&orderid=" + paid);
            Assert.Contains("当前项目订单已付款或者不存在，无法删除", b.Body);
            b.Get("/order/index.aspx?teamid=" + second + "&orderid=" + unpaid);
            Assert.Contains("友情提示：删除成功", b.Body);
            Assert.Equal("cancel", Sql("select State from [Order] where Id=@p0", unpaid));
        }

        [Fact]
        public void CouponsOfAPaidOrderListedPrintedAndResentBySmsToTheirOwnerOnly()
        {
            List<string> sent = new List<string>();
            string config = Path.Combine(site.SiteRoot, "database.config"), original = File.ReadAllText(config);
            using (LocalHttpServer sms = new LocalHttpServer((target, body) =>
            {
                lock (sent) sent.Add(target);
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<int xmlns=\"http://tempuri.org/\">1</int>";
            }))
            {
                // the site reads appSettings once: SMSServiceUrl goes in before a restart
                File.WriteAllText(config, original.Replace("</appSettings>", "<add key=\"SMSServiceUrl\" value=\"" + sms.Url + "/ws/linkWS.asmx/BatchSend\" /></appSettings>"));
                Sql("update [System] set smsuser='corp', smspass='pw', smsinterval='0' where Id=1");
                File.SetLastWriteTime(Path.Combine(site.SiteRoot, "Web.config"), DateTime.Now);
                Thread.Sleep(3000);
                try
                {
                    int deal = Deal("normal", "coupon", 10, 0, 0, 5);
                    int uid; string name;
                    Browser b = User(out uid, out name, 20), other = User(out uid, out name);
                    int unpaid = Buy(other, deal, 1);
                    PayFromBalance(b, Buy(b, deal, 2));
                    Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from Coupon where Order_id=@p0", unpaid)));
                    b.Get("/coupon/index.aspx");
                    MatchCollection ids = Regex.Matches(b.Body, "print.aspx\\?couponid=(\\w+)");
                    Assert.Equal(2, ids.Count);
                    string coupon = ids[0].Groups[1].Value, secret = Convert.ToString(Sql("select Secret from Coupon where Id=@p0", coupon));
                    Assert.Contains(secret, b.Get("/coupon/print.aspx?couponid=" + coupon));
                    Assert.DoesNotContain("couponid=", b.Get("/coupon/index.aspx?consum=Y"));
                    int before = sent.Count;
                    Assert.Contains("已发送", b.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                    Assert.Contains("非法下载", other.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                    Assert.Equal(before + 1, sent.Count);
                    Assert.Contains("Mobile=13900000000", sent[before]);
                    Assert.Contains(coupon, sent[before]);
                }
                finally
                {
                    Sql("update [System] set smsuser='', smspass='', smsinterval='60' where Id=1");
                    File.WriteAllText(config, original);
                    File.SetLastWriteTime(Path.Combine(site.SiteRoot, "Web.config"), DateTime.Now);
                    Thread.Sleep(3000);
                }
            }
        }

        [Fact]
        public void ReviewsOnlyForPaidDealsAndOncePerDeal()
        {
            int deal = Deal("normal", "coupon", 10, 0, 0, 5);
            int uid, stranger; string name;
            Browser b = User(out uid, out name, 10), other = User(out stranger, out name);
            int order = Buy(b, deal, 1);
            PayFromBalance(b, order);
            b.Get("/buy/Open_list_comments.aspx?Id=" + order);
            string link = "/ajax/list_comments.aspx?Id=" + deal + "&uid=" + uid;
            Assert.Contains(".." + link, b.Body);
            Assert.Contains("\"type\":\"dialog\"", b.Get(link));
            Assert.Contains("refresh", b.Get(link + "&content=" + Uri.EscapeDataString("很好")));
            Assert.Equal("很好", Sql("select comment from userreview where user_id=@p0 and team_id=@p1", uid, deal));
            b.Get(link + "&content=again");
            Assert.Contains("您已经评论过此项目", b.Get("/buy/Send_list_comments.aspx"));
            other.Get("/ajax/list_comments.aspx?Id=" + deal + "&uid=" + stranger + "&content=x");
            Assert.Contains("您没有购买过此项目，不能评论", other.Get("/buy/Send_list_comments.aspx"));
        }

        [Fact]
        public void SurveyStoresEveryAnsweredQuestionOncePerUser()
        {
            int radio = Convert.ToInt32(Sql("insert into vote_question(Title,Type,is_show,[order]) values(@p0,'radio',1,2); select @@IDENTITY", NewName("q")));
            int check = Convert.ToInt32(Sql("insert into vote_question(Title,Type,is_show,[order]) values(@p0,'checkbox',1,1); select @@IDENTITY", NewName("q")));
            string option = "insert into vote_options(question_id,name,is_br,is_input,is_show,[order]) values(@p0,'o',0,@p1,1,1); select @@IDENTITY";
            object other = Sql(option, radio, 1), food = Sql(option, check, 0), film = Sql(option, check, 0);
            int uid; string name;
            Browser b = User(out uid, out name);
            b.Get("/vote/index.aspx");
            Assert.Contains("name=\"op" + check + "\"", b.Body);
            string[] answers = { "q", radio.ToString(), "q", check.ToString(), "op" + radio, other.ToString(), "txt" + other, "ads",
                "op" + check, food.ToString(), "op" + check, film.ToString(), "submit", "提交" };
            b.PostBack("/vote/index.aspx", answers);
            Assert.Contains("您的调查结果已提交！", b.Body);
            Assert.Equal(3, Convert.ToInt32(Sql("select count(*) from vote_feedback_question where feedback_id=@p0", uid)));
            Assert.Equal("ads", Sql("select value from vote_feedback_input where feedback_id=@p0", uid));
            b.PostBack("/vote/index.aspx", answers);
            Assert.Contains("您已经参与过调查!", b.Body);
            Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from vote_feedback where User_id=@p0", uid)));
        }
    }
}
