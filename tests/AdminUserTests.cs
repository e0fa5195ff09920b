using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>The admin back office on the running site: vouchers, coupons and their SMS, users and
    /// balances, merchants, categories and cities, feedback and reviews, invite rebates, financial
    /// records, friend links and SMS subscribers, each job driven through the admin pages and dialogs.</summary>
    [Collection("Site")]
    public class AdminUserTests
    {
        const string AllRights = "{admin}{team}{order}{help}{market}";
        readonly SiteFixture site;
        public AdminUserTests(SiteFixture site)
        {
            this.site = site;
            site.EnsureInstalled();
            // the fixture's copy runs under MONO_IOMAP=all, which puts the files of web/webpage/ (the
            // spelling the dialogs are executed with) into web/WebPage/; cp copies the folder as it is
            Process.Start("cp", "-rn " + Path.Combine(site.Root, "006_Maticsoft", "web", "webpage") + " " + site.SiteRoot).WaitForExit();
        }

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

        /// <summary>A new user (password "pw" + name) signed up from the given page, logged in.</summary>
        Browser User(out int id, out string name, string from = "/index.aspx")
        {
            name = NewName("u");
            Browser b = new Browser(site);
            b.Get(from);
            b.PostBack("/account/signup.aspx", "email", name + "@example.com", "username", name, "password", "pw" + name,
                "passwordconfirm", "pw" + name, "mobile", "13900000000", "city", "0", "loginsubmit", "注册");
            id = Convert.ToInt32(Sql("select Id from [User] where Username=@p0", name));
            return b;
        }

        Browser LogIn(string name, string password)
        {
            Browser b = new Browser(site);
            b.PostBack("/account/login.aspx", "email", name, "password", password, "loginsubmit", "登录");
            return b;
        }

        /// <summary>A manager holding the given rights, logged in (the log-in sets the admin cookie).</summary>
        Browser Admin(string rights = AllRights)
        {
            int id; string name;
            User(out id, out name);
            Sql("update [User] set Manager='Y', Auth=@p1 where Id=@p0", id, rights);
            return LogIn(name, "pw" + name);
        }

        /// <summary>A coupon deal open now, with the given price, voucher allowance and invite bonus.</summary>
        int Deal(int price, int card = 0, int bonus = 0)
        {
            return Convert.ToInt32(Sql("insert into Team(User_id,Title,Summary,Team_price,Market_price,Product,Per_number,Min_number,Max_number,Now_number,Image," +
                "Card,Bonus,Fare,Farefree,Delivery,Team_type,Expire_time,Begin_time,End_time,start_time,Detail,Notice,Bulletin,Conduser,Buyonce,City_id) values" +
                "(1,@p0,'',@p1,@p1,@p0,0,1,0,0,'',@p2,@p3,0,0,'coupon','normal',@p4,@p5,@p6,@p5,'','','','N','N',0); select @@IDENTITY",
                NewName("deal"), price, card, bonus, DateTime.Now.AddDays(30), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(5)));
        }

        /// <summary>Buys one of the deal; returns the order /order/check.aspx shows.</summary>
        static int Buy(Browser b, int deal)
        {
            b.PostBack("/team/buy.aspx?id=" + deal, "quantity", "1", "btnBuy", "确认无误，购买");
            Assert.StartsWith("/order/check.aspx?id=", b.Url);
            return int.Parse(b.Url.Substring(b.Url.IndexOf('=') + 1));
        }

        void BuyFromBalance(Browser b, int user, int deal)
        {
            Sql("update [User] set Money=Money+100 where Id=@p0", user);
            int order = Buy(b, deal);
            b.PostBack("/order/check.aspx?id=" + order, "btnPay", "确认订单，付款");
            b.Post(b.Url, "pay", "使用账户余额支付");
            Assert.Equal("pay", Sql("select State from [Order] where Id=@p0", order));
        }

        /// <summary>The html of a dialog an admin JSON action answers with.</summary>
        static string Dialog(Browser b, string path)
        {
            Match m = Regex.Match(b.Get(path), "\"data\":\"(.*)\",\"type\":\"dialog\"", RegexOptions.Singleline);
            Assert.True(m.Success, b.Body);
            return Regex.Unescape(m.Groups[1].Value);
        }

        /// <summary>The inputs of a page or dialog with what a browser posts for them: text, hidden and
        /// password values, textareas, the selected option of each select.</summary>
        static Dictionary<string, string> Inputs(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>"))
            {
                Match name = Regex.Match(m.Value, "name=\"([^\"]*)\""), value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (name.Success && !Regex.IsMatch(m.Value, "type=\"(submit|checkbox)\""))
                    form[name.Groups[1].Value] = WebUtility.HtmlDecode(value.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(html, "<select\\b[^>]*name=['\"]([^'\"]*)['\"][^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(m.Groups[2].Value, "<option[^>]*value=['\"]([^'\"]*)['\"][^>]*selected");
                form[m.Groups[1].Value] = option.Success ? option.Groups[1].Value : Regex.Match(m.Groups[2].Value, "<option[^>]*value=['\"]([^'\"]*)['\"]").Groups[1].Value;
            }
            return form;
        }

        /// <summary>The inputs as name/value pairs, with the changes made.</summary>
        static string[] Fields(Dictionary<string, string> form, string[] changes)
        {
            for (int i = 0; i + 1 < changes.Length; i += 2) form[changes[i]] = changes[i + 1];
            List<string> fields = new List<string>();
            foreach (KeyValuePair<string, string> f in form) { fields.Add(f.Key); fields.Add(f.Value); }
            return fields.ToArray();
        }

        /// <summary>Opens the page and posts its form back with every input as shown, but the changes.</summary>
        static string Edit(Browser b, string path, params string[] changes)
        {
            return b.Post(path, Fields(Inputs(b.Get(path)), changes));
        }

        /// <summary>Posts a dialog's form (its action, its inputs with the changes) from the page it shows
        /// on, as the browser does: the dialogs send the admin back to that page (the referer).</summary>
        string Submit(Browser b, string dialog, string page, params string[] changes)
        {
            string root = "http://127.0.0.1:" + site.Port;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(root + WebUtility.HtmlDecode(Regex.Match(dialog, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value));
            req.CookieContainer = b.Cookies;
            req.Method = "POST";
            req.Referer = root + page;
            req.ContentType = "application/x-www-form-urlencoded";
            string[] fields = Fields(Inputs(dialog), changes);
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < fields.Length; i += 2)
                body.Append(i == 0 ? "" : "&").Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1]));
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
            using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                Assert.Equal(root + page, res.ResponseUri.AbsoluteUri);
                return r.ReadToEnd();
            }
        }

        [Fact]
        public void VoucherBatchIssuedByAdminIsListedExportedAndWorksAtCheckout()
        {
            Browser admin = Admin();
            string code = NewName("c");
            admin.PostBack("/WebPage/Youhui_XinjianDaijin.aspx", "partner_id", "0", "team_id", "0", "money", "6", "quantity", "1001",
                "begin_time", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "end_time", DateTime.Now.AddDays(9).ToString("yyyy-MM-dd"), "code", code, "commit", "生成");
            Assert.Contains("代金券每次只能生产1-1000张", admin.Body);
            admin.PostBack(admin.Url, "partner_id", "0", "team_id", "0", "money", "6", "quantity", "2",
                "begin_time", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "end_time", DateTime.Now.AddDays(9).ToString("yyyy-MM-dd"), "code", code, "commit", "生成");
            Assert.Contains("2张代金券生成成功", admin.Body);
            admin.PostBack("/WebPage/Youhui_WeiDaijinquan.aspx", "txtcode", code, "saiXuan", "筛选");
            MatchCollection cards = Regex.Matches(admin.Body, "cardremove=(\\w+)");
            Assert.Equal(2, cards.Count);
            admin.PostBack("/WebPage/Youhui_WeiDaijinquan.aspx", "txtcode", code, "download", "下载");
            Assert.Contains("'" + cards[1].Groups[1].Value + "'", admin.Body);

            int uid; string name;
            Browser buyer = User(out uid, out name);
            Buy(buyer, Deal(20, card: 10));
            buyer.PostBack(buyer.Url, "cardcode", cards[0].Groups[1].Value, "submit", "确认使用");
            Assert.Contains("代金券使用成功", buyer.Body);
            Assert.Equal(14m, Sql("select Origin from [Order] where User_id=@p0", uid));
            admin.PostBack("/WebPage/Youhui_Daijinquan.aspx", "txtcode", code, "saiXuan", "筛选");
            Assert.Contains(cards[0].Groups[1].Value + "</td><td nowrap>6</td><td nowrap>" + code + "</td>", admin.Body);
            Assert.Contains("已用", admin.Body);
        }

        [Fact]
        public void UnconsumedCouponsListedAndTheirSmsResentWithinTheInterval()
        {
            int deal = Deal(10), uid; string name;
            BuyFromBalance(User(out uid, out name), uid, deal);
            string coupon = Convert.ToString(Sql("select Id from Coupon where User_id=@p0", uid));
            // sent when bought, an hour ago: the interval has passed for the first re-send
            Sql("update Coupon set Sms_time=@p1 where Id=@p0", coupon, DateTime.Now.AddHours(-1));
            Browser admin = Admin();
            admin.PostBack("/WebPage/Youhui_Weixiaofei.aspx", "txtteamid", deal.ToString(), "txtcouponid", "");
            Assert.Contains("/ajax/coupon.aspx?action=sms&id=" + coupon + "'", admin.Body);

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
                Sql("update [System] set smsuser='corp', smspass='pw', smsinterval='600' where Id=1");
                File.SetLastWriteTime(Path.Combine(site.SiteRoot, "Web.config"), DateTime.Now);
                Thread.Sleep(3000);
                try
                {
                    Assert.Contains("已发送", admin.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                    Assert.Contains("秒后，再次尝试短信发送优惠券", admin.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                    Assert.Single(sent);
                    Assert.Contains(coupon, sent[0]);
                }
                finally
                {
                    Sql("update [System] set smsuser='', smspass='', smsinterval='60' where Id=1");
                    File.WriteAllText(config, original);
                    File.SetLastWriteTime(Path.Combine(site.SiteRoot, "Web.config"), DateTime.Now);
                }
            }
        }

        [Fact]
        public void UserEditedAndBalanceAdjustedShowToTheUser()
        {
            int uid; string name;
            User(out uid, out name);
            Browser admin = Admin();
            admin.PostBack("/WebPage/User.aspx", "txtuser", name, "txtemail", "", "ddlcity", "0");
            Assert.Contains("User_Bianji.aspx?id=" + uid + "'", admin.Body);
            Assert.Contains("修改用户信息成功", Edit(admin, "/WebPage/User_Bianji.aspx?id=" + uid, "realname", "张三", "password", "new" + name, "submit", "保存"));

            string dialog = Dialog(admin, "/ajax/manage.aspx?action=userview&Id=" + uid);
            Assert.Contains("张三", dialog);
            Assert.Contains("充值失败！输入的不是数值", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "abc"));
            Assert.Contains("充值成功！充值金额为", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "30.5"));
            Assert.Contains("减去金额成功！", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "-10"));

            Browser user = LogIn(name, "new" + name);
            Assert.Contains("您当前的账户余额：￥<span id=\"user-money\">20.5", user.Get("/credit/index.aspx"));
            Assert.Equal("张三", Sql("select Realname from [User] where Id=@p0", uid));
        }

        [Fact]
        public void MerchantCreatedAndEditedByAdminLogsInToBiz()
        {
            Browser admin = Admin();
            string name = NewName("m");
            admin.PostBack("/WebPage/ShangHu-Create.aspx", "username", name, "pwd", "pw" + name, "shangwuMingcheng", "商户" + name,
                "contact", "王", "phone", "0571", "shangwuxiu", "y", "submit", "新建");
            Assert.Equal("/WebPage/ShangHu.aspx", admin.Url);
            Assert.Contains("添加成功！", admin.Body);
            admin.PostBack("/WebPage/ShangHu.aspx", "username", "商户" + name);
            int id = Convert.ToInt32(Regex.Match(admin.Body, "ShangHu_Bianji.aspx\\?id=(\\d+)'>商户" + name).Groups[1].Value);
            Assert.Contains("更新成功！", Edit(admin, "/WebPage/ShangHu_Bianji.aspx?id=" + id, "pwd", "new" + name, "submit", "保存"));

            Browser merchant = new Browser(site);
            merchant.PostBack("/biz/login.aspx", "username", name, "password", "pw" + name, "loginsubmit", "登录");
            Assert.Contains("你输入的密码错误！", merchant.Body);
            merchant.PostBack("/biz/login.aspx", "username", name, "password", "new" + name, "loginsubmit", "登录");
            Assert.Equal("/biz/index.aspx", merchant.Url);
        }

        [Fact]
        public void CategoriesAndCitiesAddedThroughTheDialogShowInListsAndTheCitySwitcher()
        {
            Browser admin = Admin();
            string city = NewName("城"), grade = NewName("级");
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=city"), "/WebPage/Type_XiangmuFenlei.aspx",
                "name", city, "ename", city, "letter", "C", "buttontype", "确定");
            Assert.Contains("<td>" + grade + "</td>", Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=grade"), "/WebPage/Type_YonghuDengji.aspx",
                "name", grade, "buttontype", "确定"));
            Assert.Contains(">" + city + "</a>", new Browser(site).Get("/city.aspx"));

            object id = Sql("select Id from Category where Name=@p0 and Zone='city'", city);
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=city&update=" + id), "/WebPage/Type_XiangmuFenlei.aspx",
                "name", city + "市", "buttontype", "确定");
            Assert.Contains(">" + city + "市</a>", new Browser(site).Get("/city.aspx"));
            Assert.Contains("您不具备系统管理权限", Admin("{team}").Get("/ajax/manage.aspx?action=categoryedit&zone=city"));
        }

        [Fact]
        public void FeedbackHandledAndReviewsApprovedOnce()
        {
            int uid; string name;
            Browser user = User(out uid, out name);
            string content = NewName("意见");
            user.PostBack("/feedback/suggest.aspx", "feedbackfullname", name, "feedbackemailaddress", name + "@example.com", "feedbacksuggest", content, "feedbacksubmit", "提交");
            Browser admin = Admin();
            admin.PostBack("/WebPage/Index_FankuiYijian.aspx", "likename", content, "cate", "suggest", "Button1", "筛选");
            string handle = Regex.Match(admin.Body, "Index_FankuiYijian.aspx\\?update=\\d+&type=\\d+").Value;
            Assert.Contains(content, admin.Body);
            admin.Get("/WebPage/" + handle);
            Assert.Contains("处理成功！", admin.Body);
            Assert.NotEqual(0, Convert.ToInt32(Sql("select User_id from Feedback where Content=@p0", content)));

            int deal = Deal(10);
            BuyFromBalance(user, uid, deal);
            user.Get("/ajax/list_comments.aspx?Id=" + deal + "&uid=" + uid + "&content=" + Uri.EscapeDataString(content));
            object review = Sql("select Id from userreview where user_id=@p0 and team_id=@p1", uid, deal);
            string data = Path.Combine(site.SiteRoot, "config", "data.config"), original = File.ReadAllText(data);
            XmlDocument settings = new XmlDocument();
            settings.LoadXml(original);
            XmlNode system = settings.SelectSingleNode("/root/system"), nav = system.SelectSingleNode("navUserreview") ?? system.AppendChild(settings.CreateElement("navUserreview"));
            nav.InnerText = "1";
            settings.Save(data);
            try
            {
                Thread.Sleep(1000);
                Assert.Contains("Index_list_comments.aspx?Id=" + review + "'", admin.Get("/WebPage/Index_list_comments.aspx?s=N"));
                admin.Get("/WebPage/Index_list_comments.aspx?Id=" + review);
                Assert.Contains("处理成功", admin.Body);
                admin.Get("/WebPage/Index_list_comments.aspx?Id=" + review);
                Assert.Contains("评论已经处理过", admin.Body);
                Assert.Equal(1, Convert.ToInt32(Sql("select state from userreview where Id=@p0", review)));
            }
            finally
            {
                File.WriteAllText(data, original);
            }
        }

        [Fact]
        public void InviteRebateConfirmedCreditsTheInviterOnlyForDealsWithABonus()
        {
            int inviter, first, second; string name;
            User(out inviter, out name);
            BuyFromBalance(User(out first, out name, "/index.aspx?r=" + inviter), first, Deal(10, bonus: 5));
            BuyFromBalance(User(out second, out name, "/index.aspx?r=" + inviter), second, Deal(10));
            object rewarded = Sql("select Id from Invite where Other_user_id=@p0", first), plain = Sql("select Id from Invite where Other_user_id=@p0", second);
            Browser admin = Admin();
            Assert.Contains("Index-YaoqingFanli.aspx?confir=" + rewarded + "'", admin.Get("/WebPage/Index-YaoqingFanli.aspx"));
            admin.Get("/WebPage/Index-YaoqingFanli.aspx?confir=" + rewarded);
            Assert.Contains("友情提示：返利成功", admin.Body);
            admin.Get("/WebPage/Index-YaoqingFanli.aspx?confir=" + plain);
            Assert.Contains("对不起，被邀请人购买的项目没有邀请返利", admin.Body);
            Assert.Equal(5m, Sql("select Money from [User] where Id=@p0", inviter));

            Assert.Contains("action=InviteView&id=" + inviter + "&pageIndex=1", admin.Get("/WebPage/Index_YaoqingFanli_Tongji.aspx"));
            string src = Regex.Match(Dialog(admin, "/ajax/manage.aspx?action=InviteView&id=" + inviter + "&pageIndex=1"), "src=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal(2, Regex.Matches(admin.Get(src), "已购买").Count);
        }

        [Fact]
        public void FinancialRecordsListTheAdminsTopUps()
        {
            int uid; string name;
            User(out uid, out name);
            Browser admin = Admin();
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=userview&Id=" + uid), "/WebPage/User.aspx", "inputmoeny", "12");
            Assert.Contains(name + "@example.com/" + name + "</td><td width='100'>线下充值</td><td width='160'>12", admin.Get("/WebPage/Index_CaiwuJilu.aspx?s=store"));
        }

        [Fact]
        public void FriendLinksShowOnTheHelpPageAndSmsSubscribersAreListed()
        {
            Browser admin = Admin();
            string a = NewName("link"), b = NewName("link");
            Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link"), "/WebPage/Index-YouqingLianjie.aspx", "title", a, "url", "http://a.example/", "buttontype", "确定");
            Assert.Contains("添加友情链接成功!", Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link"), "/WebPage/Index-YouqingLianjie.aspx",
                "title", b, "url", "http://b.example/", "buttontype", "确定"));
            object id = Sql("select Id from Friendlink where Title=@p0", a);
            Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link&id=" + id), "/WebPage/Index-YouqingLianjie.aspx", "title", a + "改", "buttontype", "确定");
            string help = new Browser(site).Get("/help/link.aspx");
            Assert.Contains(">" + a + "改</a>", help);
            Assert.Contains(">" + b + "</a>", help);
            Assert.Contains("您不具备客服管理员权限", Admin("{team}").Get("/ajax/misc.aspx?action=link"));

            string mobile = "137" + new Random().Next(10000000, 99999999);
            Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values(@p0,0,'123456','Y')", mobile);
            admin.PostBack("/WebPage/Index_DuanxinDingyue.aspx", "txtcity", "", "txtmobile", mobile);
            Assert.Contains("<td width='350'>" + mobile + "</td>", admin.Body);
            admin.Get("/WebPage/Index_DuanxinDingyue.aspx?remove=" + Sql("select Id from Smssubscribe where Mobile=@p0", mobile));
            Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from Smssubscribe where Mobile=@p0", mobile)));
        }
    }
}
