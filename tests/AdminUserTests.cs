/*
 * Drives the admin back office of the running site through its pages and AJAX dialogs, each test
 * checking the outcome in the database, in the admin lists or on the public pages. Tests share one
 * installed site through the "Site" collection and keep apart by giving every user, code, city and
 * link a fresh name. Dialog pulls a dialog's html out of an admin JSON answer, and Submit posts
 * that dialog's form back with some fields changed. Submit has to be given the page the dialog was
 * opened from, because the admin is sent back to that page.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The admin back office on the running site: vouchers, coupons and their SMS, users and
    /// balances, merchants, categories and cities, feedback and reviews, invite rebates, financial
    /// records, friend links and SMS subscribers, each job driven through the admin pages and dialogs.</summary>
    [Collection("Site")]
    public class AdminUserTests
    {
        /// <summary>
        /// The rights string handed to site.User for a full admin; tests that pass only "{team}"
        /// expect the admin dialogs to refuse them.
        /// </summary>
        const string AllRights = "{admin}{team}{order}{help}{market}";
        readonly SiteFixture site;
        public AdminUserTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName(string prefix) { return SiteFixture.NewName(prefix); }

        /// <summary>A new user signed up after a visit to the given page (password "pw" + name), logged in.</summary>
        Browser User(string from = "/index.aspx")
        {
            // The page is visited before signing up, so a query on it such as ?r= with an
            // inviter's id is seen at sign-up; the invite rebate test relies on this.
            Browser b = new Browser(site);
            b.Get(from);
            return site.SignUp(NewName("u"), b: b);
        }

        /// <summary>A coupon deal open now, with the given price, voucher allowance and invite bonus.</summary>
        int Deal(int price, int card = 0, int bonus = 0)
        {
            // Market price equals the deal price, so the deal shows no discount; card is the
            // largest voucher credit one order may use.
            return site.Deal("Team_price", price, "Market_price", price, "Card", card, "Bonus", bonus);
        }

        void BuyFromBalance(Browser b, int deal)
        {
            // The 100 top-up covers any deal these tests make, so paying from the balance always
            // succeeds and the order reaches state "pay", which the next lines assert.
            site.Sql("update [User] set Money=Money+100 where Id=@p0", b.Id);
            int order = b.Buy(deal, 1);
            b.PayFromBalance(order);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=@p0", order));
        }

        /// <summary>The html of a dialog an admin JSON action answers with.</summary>
        static string Dialog(Browser b, string path)
        {
            // Singleline lets the capture run across line breaks inside the html; a response that
            // is not a dialog fails the test with the body as the message.
            Match m = Regex.Match(b.Get(path), "\"data\":\"(.*)\",\"type\":\"dialog\"", RegexOptions.Singleline);
            Assert.True(m.Success, b.Body);
            // Regex.Unescape undoes the backslash escapes of the JSON string, giving back the raw
            // html with its quotes.
            return Regex.Unescape(m.Groups[1].Value);
        }

        /// <summary>Posts a dialog's form (its action, its inputs with the changes) from the page it shows
        /// on, as the browser does: the dialogs send the admin back to that page (the referer).</summary>
        static string Submit(Browser b, string dialog, string page, params string[] changes)
        {
            b.Referer = page;
            // The action attribute is html-decoded because an &amp; inside it would otherwise be
            // posted literally; the finally clears the referer even when the post throws, so later
            // requests from this browser do not carry it.
            try { b.Post(WebUtility.HtmlDecode(Regex.Match(dialog, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value), Browser.Form(dialog, changes)); }
            finally { b.Referer = null; }
            // The dialogs redirect to the referer, so landing anywhere other than the given page
            // means the form was not accepted as expected.
            Assert.Equal(page, b.Url);
            return b.Body;
        }

        [Fact]
        public void VoucherBatchIssuedByAdminIsListedExportedAndWorksAtCheckout()
        {
            // Issues a voucher batch, lists and downloads it, then redeems one code at checkout
            // and finds it marked used in the admin list.
            Browser admin = site.User(AllRights);
            string code = NewName("c");
            // A quantity of 1001 is one over the limit, so the page must refuse it with its 1-1000
            // per batch message before the valid run of 2.
            admin.PostBack("/WebPage/Youhui_XinjianDaijin.aspx", "partner_id", "0", "team_id", "0", "money", "6", "quantity", "1001",
                "begin_time", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "end_time", DateTime.Now.AddDays(9).ToString("yyyy-MM-dd"), "code", code, "commit", "生成");
            Assert.Contains("代金券每次只能生产1-1000张", admin.Body);
            admin.PostBack(admin.Url, "partner_id", "0", "team_id", "0", "money", "6", "quantity", "2",
                "begin_time", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "end_time", DateTime.Now.AddDays(9).ToString("yyyy-MM-dd"), "code", code, "commit", "生成");
            Assert.Contains("2张代金券生成成功", admin.Body);
            admin.PostBack("/WebPage/Youhui_WeiDaijinquan.aspx", "txtcode", code, "saiXuan", "筛选");
            // Each unused voucher row carries a cardremove link whose value is the voucher code,
            // so the captures are the two codes of this batch.
            MatchCollection cards = Regex.Matches(admin.Body, "cardremove=(\\w+)");
            Assert.Equal(2, cards.Count);
            admin.PostBack("/WebPage/Youhui_WeiDaijinquan.aspx", "txtcode", code, "download", "下载");
            // The download quotes each code in single quotes; the second code is checked to show
            // the export holds more than the first row.
            Assert.Contains("'" + cards[1].Groups[1].Value + "'", admin.Body);

            Browser buyer = User();
            int uid = buyer.Id;
            buyer.Buy(Deal(20, card: 10), 1);
            // buyer.Url is the order's check page after Buy, where the voucher form is posted.
            buyer.PostBack(buyer.Url, "cardcode", cards[0].Groups[1].Value, "submit", "确认使用");
            Assert.Contains("代金券使用成功", buyer.Body);
            // Worked case: the deal costs 20 and allows up to 10 of voucher credit, and the
            // voucher is worth 6, so the order's Origin falls to 20 - 6 = 14.
            Assert.Equal(14m, site.Sql("select Origin from [Order] where User_id=@p0", uid));
            admin.PostBack("/WebPage/Youhui_Daijinquan.aspx", "txtcode", code, "saiXuan", "筛选");
            // The used-voucher list shows the code, its value 6 and the batch code in adjacent
            // cells.
            Assert.Contains(cards[0].Groups[1].Value + "</td><td nowrap>6</td><td nowrap>" + code + "</td>", admin.Body);
            Assert.Contains("已用", admin.Body);
        }

        [Fact]
        public void UnconsumedCouponsListedAndTheirSmsResentWithinTheInterval()
        {
            int deal = Deal(10);
            Browser buyer = User();
            BuyFromBalance(buyer, deal);
            // Paying creates one coupon for the single unit bought, so this query finds exactly
            // one row.
            string coupon = Convert.ToString(site.Sql("select Id from Coupon where User_id=@p0", buyer.Id));
            // sent when bought, an hour ago: the interval has passed for the first re-send
            site.Sql("update Coupon set Sms_time=@p1 where Id=@p0", coupon, DateTime.Now.AddHours(-1));
            Browser admin = site.User(AllRights);
            // Filtering by deal id lists the unconsumed coupon with its SMS re-send link.
            admin.PostBack("/WebPage/Youhui_Weixiaofei.aspx", "txtteamid", deal.ToString(), "txtcouponid", "");
            Assert.Contains("/ajax/coupon.aspx?action=sms&id=" + coupon + "'", admin.Body);

            int before = site.Sms().Count;
            // With a 600-second interval, the first re-send goes out because the last send was an
            // hour back, and the second, sent at once, is refused with a wait message; only one
            // SMS is logged after the count taken before.
            using (site.Settings("smsuser", "corp", "smspass", "pw", "smsinterval", "600"))
            {
                Assert.Contains("已发送", admin.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                Assert.Contains("秒后，再次尝试短信发送优惠券", admin.Get("/ajax/coupon.aspx?action=sms&id=" + coupon));
                Assert.Contains(coupon, Assert.Single(site.Sms(before)));
            }
        }

        [Fact]
        public void UserEditedAndBalanceAdjustedShowToTheUser()
        {
            Browser u = User();
            int uid = u.Id;
            string name = u.Name;
            Browser admin = site.User(AllRights);
            admin.PostBack("/WebPage/User.aspx", "txtuser", name, "txtemail", "", "ddlcity", "0");
            Assert.Contains("User_Bianji.aspx?id=" + uid + "'", admin.Body);
            // The edit sets a real name and a new password; the later log-in with "new" + name
            // proves the password changed.
            Assert.Contains("修改用户信息成功", admin.Submit("/WebPage/User_Bianji.aspx?id=" + uid, "realname", "张三", "password", "new" + name, "submit", "保存"));

            string dialog = Dialog(admin, "/ajax/manage.aspx?action=userview&Id=" + uid);
            Assert.Contains("张三", dialog);
            // The odd field name inputmoeny is the form's own; "abc" is refused as not a number
            // and changes nothing, so the balance is 30.5 - 10 = 20.5 afterwards.
            Assert.Contains("充值失败！输入的不是数值", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "abc"));
            Assert.Contains("充值成功！充值金额为", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "30.5"));
            Assert.Contains("减去金额成功！", Submit(admin, dialog, "/WebPage/User.aspx", "inputmoeny", "-10"));

            Browser user = site.LogIn(name, "new" + name);
            // The user's credit page shows that 20.5 balance once they log in with the new
            // password.
            Assert.Contains("您当前的账户余额：￥<span id=\"user-money\">20.5", user.Get("/credit/index.aspx"));
            Assert.Equal("张三", site.Sql("select Realname from [User] where Id=@p0", uid));
        }

        [Fact]
        public void MerchantCreatedAndEditedByAdminLogsInToBiz()
        {
            Browser admin = site.User(AllRights);
            string name = NewName("m");
            // Creating a merchant redirects to the merchant list with a success message.
            admin.PostBack("/WebPage/ShangHu-Create.aspx", "username", name, "pwd", "pw" + name, "shangwuMingcheng", "商户" + name,
                "contact", "王", "phone", "0571", "shangwuxiu", "y", "submit", "新建");
            Assert.Equal("/WebPage/ShangHu.aspx", admin.Url);
            Assert.Contains("添加成功！", admin.Body);
            admin.PostBack("/WebPage/ShangHu.aspx", "username", "商户" + name);
            // The list is filtered by the display name, and the merchant's id is read from its
            // edit link to reach the edit page.
            int id = Convert.ToInt32(Regex.Match(admin.Body, "ShangHu_Bianji.aspx\\?id=(\\d+)'>商户" + name).Groups[1].Value);
            Assert.Contains("更新成功！", admin.Submit("/WebPage/ShangHu_Bianji.aspx?id=" + id, "pwd", "new" + name, "submit", "保存"));

            Browser merchant = new Browser(site);
            // The first log-in uses the old password, which must now fail; only the new one
            // reaches the merchant index.
            merchant.PostBack("/biz/login.aspx", "username", name, "password", "pw" + name, "loginsubmit", "登录");
            Assert.Contains("你输入的密码错误！", merchant.Body);
            merchant.PostBack("/biz/login.aspx", "username", name, "password", "new" + name, "loginsubmit", "登录");
            Assert.Equal("/biz/index.aspx", merchant.Url);
        }

        [Fact]
        public void CategoriesAndCitiesAddedThroughTheDialogShowInListsAndTheCitySwitcher()
        {
            Browser admin = site.User(AllRights);
            string city = NewName("城"), grade = NewName("级");
            // The same categoryedit dialog serves every zone; zone=city adds a city and zone=grade
            // a user grade, each going back to its own list page.
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=city"), "/WebPage/Type_XiangmuFenlei.aspx",
                "name", city, "ename", city, "letter", "C", "buttontype", "确定");
            Assert.Contains("<td>" + grade + "</td>", Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=grade"), "/WebPage/Type_YonghuDengji.aspx",
                "name", grade, "buttontype", "确定"));
            // A fresh anonymous browser is used so the public city switcher is read without any
            // admin session.
            Assert.Contains(">" + city + "</a>", new Browser(site).Get("/city.aspx"));

            object id = site.Sql("select Id from Category where Name=@p0 and Zone='city'", city);
            // Passing update with the row's id opens the dialog on that city, and the rename to
            // city + "市" must show in the switcher.
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=categoryedit&zone=city&update=" + id), "/WebPage/Type_XiangmuFenlei.aspx",
                "name", city + "市", "buttontype", "确定");
            Assert.Contains(">" + city + "市</a>", new Browser(site).Get("/city.aspx"));
            // A user holding only the team right is refused the system admin dialog.
            Assert.Contains("您不具备系统管理权限", site.User("{team}").Get("/ajax/manage.aspx?action=categoryedit&zone=city"));
        }

        [Fact]
        public void FeedbackHandledAndReviewsApprovedOnce()
        {
            Browser user = User();
            int uid = user.Id;
            string name = user.Name;
            string content = NewName("意见");
            // A user's suggestion is filed, then the admin finds it by its unique text and marks
            // it handled.
            user.PostBack("/feedback/suggest.aspx", "feedbackfullname", name, "feedbackemailaddress", name + "@example.com", "feedbacksuggest", content, "feedbacksubmit", "提交");
            Browser admin = site.User(AllRights);
            admin.PostBack("/WebPage/Index_FankuiYijian.aspx", "likename", content, "cate", "suggest", "Button1", "筛选");
            // The handle link carries the feedback id and a type; the filter leaves only this
            // entry, so the first match is its link.
            string handle = Regex.Match(admin.Body, "Index_FankuiYijian.aspx\\?update=\\d+&type=\\d+").Value;
            Assert.Contains(content, admin.Body);
            admin.Get("/WebPage/" + handle);
            Assert.Contains("处理成功！", admin.Body);
            // The stored feedback must carry a non-zero User_id, tying it to the logged-in user
            // who sent it.
            Assert.NotEqual(0, Convert.ToInt32(site.Sql("select User_id from Feedback where Content=@p0", content)));

            int deal = Deal(10);
            BuyFromBalance(user, deal);
            // The review is posted through the same AJAX call a buyer uses, after a paid order so
            // it is accepted.
            user.Get("/ajax/list_comments.aspx?Id=" + deal + "&uid=" + uid + "&content=" + Uri.EscapeDataString(content));
            object review = site.Sql("select Id from userreview where user_id=@p0 and team_id=@p1", uid, deal);
            using (site.DataConfig("navUserreview", "1"))
            {
                Thread.Sleep(1000);
                // The pending list (s=N) gives each review an approve link with a key; the
                // trailing quote anchors the match and is trimmed off.
                string approve = Regex.Match(admin.Get("/WebPage/Index_list_comments.aspx?s=N"), "Index_list_comments.aspx\\?Id=" + review + "&key=\\w+'").Value.TrimEnd('\'');
                // A delete request under this setting must leave the review in place, as the count
                // check asserts.
                admin.Get("/WebPage/Index_list_comments.aspx?del=" + review);
                Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from userreview where Id=@p0", review)));
                admin.Get("/WebPage/" + approve);
                Assert.Contains("处理成功", admin.Body);
                // Approving a second time with the same link is refused as already handled, and
                // the review's state stays 1.
                admin.Get("/WebPage/" + approve);
                Assert.Contains("评论已经处理过", admin.Body);
                Assert.Equal(1, Convert.ToInt32(site.Sql("select state from userreview where Id=@p0", review)));
            }
        }

        [Fact]
        public void InviteRebateConfirmedCreditsTheInviterOnlyForDealsWithABonus()
        {
            // Both new users sign up after visiting with the inviter's id in ?r=, so each sign-up
            // creates an Invite row for that inviter.
            int inviter = User().Id;
            Browser first = User("/index.aspx?r=" + inviter), second = User("/index.aspx?r=" + inviter);
            BuyFromBalance(first, Deal(10, bonus: 5));
            BuyFromBalance(second, Deal(10));
            object rewarded = site.Sql("select Id from Invite where Other_user_id=@p0", first.Id), plain = site.Sql("select Id from Invite where Other_user_id=@p0", second.Id);
            Browser admin = site.User(AllRights);
            // The rebate list links the rewarded invite with its confirm link.
            Assert.Contains("Index-YaoqingFanli.aspx?confir=" + rewarded + "'", admin.Get("/WebPage/Index-YaoqingFanli.aspx"));
            admin.Get("/WebPage/Index-YaoqingFanli.aspx?confir=" + rewarded);
            Assert.Contains("友情提示：返利成功", admin.Body);
            // The invite whose deal has no bonus is refused, while the one whose deal pays a bonus
            // of 5 is confirmed.
            admin.Get("/WebPage/Index-YaoqingFanli.aspx?confir=" + plain);
            Assert.Contains("对不起，被邀请人购买的项目没有邀请返利", admin.Body);
            // Confirming the same invite again must not credit twice: the inviter's balance stays
            // at the single bonus of 5.
            admin.Get("/WebPage/Index-YaoqingFanli.aspx?confir=" + rewarded);
            Assert.Equal(5m, site.Sql("select Money from [User] where Id=@p0", inviter));

            Assert.Contains("action=InviteView&id=" + inviter + "&pageIndex=1", admin.Get("/WebPage/Index_YaoqingFanli_Tongji.aspx"));
            // The invite statistics dialog embeds a frame; its src page lists the invited users,
            // and both bought, giving two purchase marks.
            string src = Regex.Match(Dialog(admin, "/ajax/manage.aspx?action=InviteView&id=" + inviter + "&pageIndex=1"), "src=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal(2, Regex.Matches(admin.Get(src), "已购买").Count);
        }

        [Fact]
        public void FinancialRecordsListTheAdminsTopUps()
        {
            Browser u = User();
            Browser admin = site.User(AllRights);
            // A top-up of 12 through the user dialog must show in the store records as an offline
            // top-up with the user's email/name and the amount.
            Submit(admin, Dialog(admin, "/ajax/manage.aspx?action=userview&Id=" + u.Id), "/WebPage/User.aspx", "inputmoeny", "12");
            Assert.Contains(u.Name + "@example.com/" + u.Name + "</td><td width='100'>线下充值</td><td width='160'>12", admin.Get("/WebPage/Index_CaiwuJilu.aspx?s=store"));
        }

        [Fact]
        public void FriendLinksShowOnTheHelpPageAndSmsSubscribersAreListed()
        {
            Browser admin = site.User(AllRights);
            string a = NewName("link"), b = NewName("link");
            // Two links are added through the same dialog; passing a link's id reopens it for
            // editing, and the edited title must show on the public help page.
            Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link"), "/WebPage/Index-YouqingLianjie.aspx", "title", a, "url", "http://a.example/", "buttontype", "确定");
            Assert.Contains("添加友情链接成功!", Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link"), "/WebPage/Index-YouqingLianjie.aspx",
                "title", b, "url", "http://b.example/", "buttontype", "确定"));
            object id = site.Sql("select Id from Friendlink where Title=@p0", a);
            Submit(admin, Dialog(admin, "/ajax/misc.aspx?action=link&id=" + id), "/WebPage/Index-YouqingLianjie.aspx", "title", a + "改", "buttontype", "确定");
            string help = new Browser(site).Get("/help/link.aspx");
            Assert.Contains(">" + a + "改</a>", help);
            Assert.Contains(">" + b + "</a>", help);
            // A team-only user is refused the customer-service dialog.
            Assert.Contains("您不具备客服管理员权限", site.User("{team}").Get("/ajax/misc.aspx?action=link"));

            // A random 8-digit tail makes a mobile that no other row is likely to hold, so the
            // filter and the removal touch only this subscriber.
            string mobile = "137" + new Random().Next(10000000, 99999999);
            site.Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values(@p0,0,'123456','Y')", mobile);
            admin.PostBack("/WebPage/Index_DuanxinDingyue.aspx", "txtcity", "", "txtmobile", mobile);
            Assert.Contains("<td width='350'>" + mobile + "</td>", admin.Body);
            // The remove link takes the subscriber's id, and afterwards no row with that mobile is
            // left.
            admin.Get("/WebPage/Index_DuanxinDingyue.aspx?remove=" + site.Sql("select Id from Smssubscribe where Mobile=@p0", mobile));
            Assert.Equal(0, Convert.ToInt32(site.Sql("select count(*) from Smssubscribe where Mobile=@p0", mobile)));
        }
    }
}
