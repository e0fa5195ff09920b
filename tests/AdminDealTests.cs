/*
 * Drives the admin back office of the running site through Browser sessions from the shared
 * SiteFixture and checks each effect twice: in the returned HTML and directly in the database
 * through site.Sql. Deals come either from the create and edit forms, posted as multipart with
 * DealFields, or from direct inserts by Deal, whose day offsets and sold count choose the state
 * list a deal should appear in. Each test builds its titles from NewName and filters pages and
 * queries by them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Admin back office on the running site: dashboard, deals (create, edit, lists by
    /// state, copy, delete, detail), notices about a deal, deal questions, rights.</summary>
    [Collection("Site")]
    public class AdminDealTests
    {
        readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance for each test, so EnsureInstalled runs before every test of
        /// this class, not once per class.
        /// </summary>
        public AdminDealTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName(string prefix) { return SiteFixture.NewName(prefix); }

        /// <summary>A deal of the given times (days from now) and sold number, in city 0 unless given.</summary>
        int Deal(string title, int beginDays, int endDays, int now, int city = 0)
        {
            // Min_number is fixed at 2, so with end times in the past the list test passes now 5
            // for the deal meant for the success list and 1 for the one meant for the failed list;
            // Expire_time is set equal to the end time.
            return site.Deal("Title", title, "City_id", city, "Team_price", 5, "Market_price", 10, "Min_number", 2, "Now_number", now, "Conduser", "Y",
                "Begin_time", DateTime.Now.AddDays(beginDays), "End_time", DateTime.Now.AddDays(endDays), "Expire_time", DateTime.Now.AddDays(endDays));
        }

        /// <summary>Posts the page's form with the deal fields and an image, as multipart/form-data.</summary>
        string PostDeal(Browser b, string path, string image, byte[] file, params string[] fields)
        {
            // The form page is loaded first, then the fields and the single image file are posted
            // to the same path; the reply body is returned.
            b.Get(path);
            return b.Multipart(path, "Image", image, file, b.Hidden(fields));
        }

        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVQI12P4z8AAAAMBAQAY3Y2wAAAAAElFTkSuQmCC");

        static string[] DealFields(string title, string price)
        {
            // Name and value pairs of the create and edit form. Only the title and market price
            // vary; the dates are today, today plus 3 and today plus 30, and the StuName0 and
            // Stuvalue0 pair, the coupon radio and the address are what the create test later
            // finds as Bulletin '{颜色:[红],}', Delivery 'coupon' and Address 'Road 1'.
            return new[] { "projectType", "normal", "city", "0", "groupType", "-1", "shanghu", "-1", "title", title, "market_price", price, "teamPrice", "50",
                "minnumber", "5", "maxnumber", "0", "pernumber", "1", "begintime", DateTime.Today.ToString("yyyy-MM-dd"), "endtime", DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"),
                "expiretime", DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), "rech_time", "", "createStarttime", "", "createsort_order", "0", "createcard", "0", "createbonus", "0",
                "createproduct", "P " + title, "createflv", "", "createsummary", "sum", "creatnotice", "", "createdetail", "<p>detail</p>", "createuserreview", "", "creatsystemreview", "",
                "createcredit", "0", "createmobile", "555", "createaddress", "Road 1", "Conduse", "Y", "Buyonce", "N", "totalNumber", "1", "StuName0", "颜色", "Stuvalue0", "红",
                "imget", "", "imget1", "", "imget2", "", "radio", "coupon", "freighttype", "0", "createfare", "0", "createfarefree", "0", "farefree2", "0", "createexpress", "" };
        }

        [Fact]
        public void DashboardCountsTheSiteAndLogoutEndsTheAdminSession()
        {
            Browser a = site.User("");
            a.Get("/WebPage/Index_Index.aspx");
            Assert.Equal("/WebPage/Index_Index.aspx", a.Url);
            Assert.Contains("<li id=\"HeaderControl1_index\" class=\"dangqian\">", a.Body);
            Assert.Contains("<li class=\"dangqian\"><a href=\"/WebPage/Index_Index.aspx\">", a.Body);
            Assert.Contains("用户 " + site.Sql("select count(*) from [User]") + " 个", a.Body);
            a.Get("/WebPage/logout.aspx");
            Assert.Equal("/index.aspx", a.Url);
            a.Get("/WebPage/Index_Index.aspx");
            Assert.Equal("/account/login.aspx", a.Url);
        }

        [Fact]
        public void DealCreatedWithItsFieldsAndImageThenEditedAndAMissingPriceRefused()
        {
            string title = NewName("deal"), bad = NewName("deal");
            Browser a = site.User("{team}");
            PostDeal(a, "/WebPage/Project_XinjianXiangmu.aspx", "a.png", Png, DealFields(title, "100"));
            Assert.StartsWith("/WebPage/Project_DangqianXiangmu.aspx", a.Url);
            Assert.Contains("添加成功", a.Body);
            int id = Convert.ToInt32(site.Sql("select Id from Team where Title=@p0 and Team_price=50 and Market_price=100 and Bulletin='{颜色:[红],}' and Delivery='coupon' and Address='Road 1'", title));
            string image = Convert.ToString(site.Sql("select Image from Team where Id=@p0", id));
            Assert.StartsWith("/upfile/team/", image);
            Assert.True(File.Exists(site.SiteRoot + image));

            // An empty market price is refused with 参数不合法！ and must leave no row under the second
            // title.
            Assert.Contains("参数不合法！", PostDeal(a, "/WebPage/Project_XinjianXiangmu.aspx", "", new byte[0], DealFields(bad, "")));
            Assert.Equal(0, site.Sql("select count(*) from Team where Title=@p0", bad));

            a.PostBack("/WebPage/Project_BianjiXiangmu.aspx?id=" + id, DealFields(title + "x", "90"));
            Assert.Contains("更新成功", a.Body);
            // The edit posts no file, so the query also demands the image path kept from the
            // create.
            Assert.Equal(90m, site.Sql("select Market_price from Team where Id=@p0 and Title=@p1 and Image=@p2", id, title + "x", image));
            string[] noExpiry = DealFields(title + "x", "90");
            // Clearing expiretime on edit must leave Expire_time at the end date, today plus 3;
            // the same fields under a fresh title then check that create applies that default too.
            noExpiry[Array.IndexOf(noExpiry, "expiretime") + 1] = "";
            a.PostBack("/WebPage/Project_BianjiXiangmu.aspx?id=" + id, noExpiry);
            Assert.Equal(DateTime.Today.AddDays(3), site.Sql("select Expire_time from Team where Id=@p0", id));
            string created = noExpiry[Array.IndexOf(noExpiry, "title") + 1] = NewName("deal");
            PostDeal(a, "/WebPage/Project_XinjianXiangmu.aspx", "a.png", Png, noExpiry);
            Assert.Equal(DateTime.Today.AddDays(3), site.Sql("select Expire_time from Team where Title=@p0", created));

            // With immediate=1 the reply is JSON whose msg is the stored path after a leading !,
            // which the regex captures so the file can be checked on disk.
            string json = a.Multipart("/upload.aspx?immediate=1", "filedata", "b.png", Png);
            Match url = Regex.Match(json, "\"err\":\"\",\"msg\":\"!(/upfile/team/[^\"]+)\"");
            Assert.True(url.Success, json);
            Assert.True(File.Exists(site.SiteRoot + url.Groups[1].Value));
            // Regex.Unescape turns escaped characters in the reply back before the message about a
            // wrong image format is looked for.
            Assert.Contains("图片格式不正确！", Regex.Unescape(a.Multipart("/upload.aspx", "filedata", "b.txt", Png)));
        }

        [Fact]
        public void DealListsShowEachStateAndCopyDeleteAndDetailWork()
        {
            string tag = NewName("list");
            Browser a = site.User("{team}");
            // One deal per state list: current began a day ago and ends in two, coming begins
            // tomorrow, and success and failed ended a day ago with 5 and 1 sold against a minimum
            // of 2.
            Deal(tag + "current", -1, 2, 0);
            int coming = Deal(tag + "coming", 1, 2, 0),
                success = Deal(tag + "success", -3, -1, 5), failed = Deal(tag + "failed", -3, -1, 1);
            string[] pages = { "Dangqian", "WeiKaishi", "Chenggong", "Shibai" };
            string[] states = { "current", "coming", "success", "failed" };
            for (int i = 0; i < pages.Length; i++)
            {
                string path = "/WebPage/Project_" + pages[i] + (i == 1 ? "xiangmu.aspx" : "Xiangmu.aspx");
                // The title box's full form name, ending in $txtTitle, is read from the page so
                // the filter post uses whatever prefix the page gives it.
                string box = Regex.Match(a.Get(path), "name=\"([^\"]*\\$txtTitle)\"").Groups[1].Value;
                a.PostBack(path, box, tag, "btnselect", "筛选");
                Assert.Equal(new[] { tag + states[i] }, ToTitles(a.Body));
            }

            a.Get("/WebPage/Project_WeiKaishixiangmu.aspx?add=" + coming);
            Assert.Contains("复制成功", a.Body);
            int copy = Convert.ToInt32(site.Sql("select max(Id) from Team where Title=@p0", tag + "coming"));
            Assert.NotEqual(coming, copy);
            Assert.Contains("href='Project_WeiKaishixiangmu.aspx?remove=" + copy + "&pagenum=1'", a.Body);
            a.Get("/WebPage/Project_WeiKaishixiangmu.aspx?remove=" + copy + "&pagenum=1");
            Assert.Contains("删除成功", a.Body);
            // A paid order on the success deal makes its removal fail with the message that a sold
            // deal cannot be deleted.
            site.Sql("insert into [Order](User_id,Team_id,State,Quantity,Create_time) values(1,@p0,'pay',1,@p1)", success, DateTime.Now);
            a.Get("/WebPage/Project_ChenggongXiangmu.aspx?remove=" + success);
            Assert.Contains("项目已成交，不能删除,删除失败", a.Body);
            // 1 here means the success deal is still there and the copy is gone: 1 + 0.
            Assert.Equal(1, site.Sql("select count(*) from Team where Id in (@p0,@p1)", success, copy));

            a.Get("/ajax/manage.aspx?action=teamdetail&id=" + failed);
            Assert.Contains("\"type\":\"dialog\"", a.Body);
            // The detail comes back as a dialog in an escaped reply, so it is unescaped before the
            // title span is searched.
            Assert.Contains("<span id=\"title\">" + tag + "failed</span>", Regex.Unescape(a.Body));
        }

        static string[] ToTitles(string body)
        {
            MatchCollection m = Regex.Matches(body, "class='deal-title'[^>]*>([^<]*)<");
            string[] titles = new string[m.Count];
            for (int i = 0; i < m.Count; i++) titles[i] = m[i].Groups[1].Value;
            return titles;
        }

        [Fact]
        public void NoticesMailSubscribersTextBuyersAndIssueTheMissingCoupons()
        {
            // A random city id from 100000 to 999998 gives the subscribers added below a city of
            // their own.
            int city = new Random().Next(100000, 999999);
            string title = NewName("notice");
            int deal = Deal(title, -1, 2, 0, city);
            string[] mails = { NewName("m") + "@example.com", NewName("m") + "@example.com" };
            foreach (string m in mails) site.Sql("insert into Mailer(Email,City_id,Secret) values(@p0,@p1,@p0)", m, city);
            site.Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('13711111111',@p0,'a','Y'); insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('13722222222',@p0,'b','Y')", city);
            Browser a = site.User("{team}");
            // Two paid orders of 2 and 1 pieces with their own mobiles, owned by the admin user,
            // so the deal needs three coupons.
            site.Sql("insert into [Order](User_id,Team_id,State,Quantity,Mobile,Create_time) values(@p2,@p0,'pay',2,'13633333333',@p1); " +
                "insert into [Order](User_id,Team_id,State,Quantity,Mobile,Create_time) values(@p2,@p0,'pay',1,'13644444444',@p1)", deal, DateTime.Now, a.Id);

            int before = site.Sms().Count;
            // Each line the site records after this point is split on tabs and its second field,
            // the receiving numbers, is kept.
            Func<List<string>> sms = () => site.Sms(before).ConvertAll(l => l.Split('\t')[1]);
            using (SmtpReceiver mail = new SmtpReceiver())
            using (site.MailTo(mail))
            using (site.Settings("smsuser", "corp", "smspass", "pw"))
            {
                // teamcoupon issues one coupon per piece, 3 in all, and the three texts go to
                // 13900000000, not to the order mobiles.
                a.Get("/ajax/manage.aspx?action=teamcoupon&id=" + deal);
                Assert.Equal(3, site.Sql("select count(*) from Coupon where Team_id=@p0 and Sms=1", deal));
                Assert.Equal(new[] { "13900000000", "13900000000", "13900000000" }, sms());
                // noticesms sends one buyer text per call: nid 0, 1 and 2 each answer with a call
                // for the next nid, and nid 3 reports done.
                for (int nid = 0; nid < 3; nid++) Assert.Contains("X.misc.noticesms(" + deal + "," + (nid + 1) + ")", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=" + nid));
                Assert.Contains("发送完毕", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=3"));
                // The buyer texts are the fourth to sixth lines; they are sorted before the
                // compare, and the quantity 2 order's mobile gets two of them.
                List<string> buyers = sms().GetRange(3, 3);
                buyers.Sort();
                Assert.Equal(new[] { "13633333333", "13633333333", "13644444444" }, buyers);
                // The subscriber SMS goes out once to both numbers joined by a comma, and its
                // reply skips straight to nid 2, which then reports done.
                Assert.Contains("noticenextsms(" + deal + ",2)", a.Get("/ajax/manage.aspx?action=noticesmssubscribe&id=" + deal + "&nid=0"));
                Assert.Equal("13711111111,13722222222", sms()[6]);
                Assert.Contains("订阅短信发送完毕", a.Get("/ajax/manage.aspx?action=noticesmssubscribe&id=" + deal + "&nid=2"));
                // Mail to subscribers advances one nid per call over the two addresses; each
                // address then holds a mail linking the deal title and an unsubscribe code equal
                // to the address, since each Mailer row above stores the email as its own Secret.
                for (int nid = 0; nid < 2; nid++) Assert.Contains("X.misc.noticenext(" + deal + "," + (nid + 1) + ")", a.Get("/ajax/manage.aspx?action=noticesubscribe&id=" + deal + "&nid=" + nid));
                Assert.Contains("订阅邮件发送完毕", a.Get("/ajax/manage.aspx?action=noticesubscribe&id=" + deal + "&nid=2"));
                foreach (string m in mails)
                {
                    Assert.Contains(">" + title + "</a>", mail.To(m));
                    Assert.Contains("unsubscribe.aspx?code=" + m, mail.To(m));
                }
            }
        }

        [Fact]
        public void QuestionAnsweredByTheAdminShowsOnTheDealsAskPage()
        {
            int deal = Deal(NewName("ask"), -1, 2, 0);
            Browser u = site.User();
            foreach (string q in new[] { "Can I return it?", "Weekends too?" })
                u.PostBack("/team/ask.aspx?id=" + deal, "consult_content", q, "commit", "提交");
            // The second question's Id is taken as the first plus one, which holds only if the two
            // posts got consecutive Ids.
            int first = Convert.ToInt32(site.Sql("select min(Id) from Ask where Team_id=@p0", deal)), second = first + 1;

            Browser a = site.User("{help}");
            // The search box takes a deal id: text is refused, and the deal's id lists one edit
            // link per question, two here.
            a.PostBack("/WebPage/Index-XiangmuDabian.aspx", "txttitle", "abc");
            Assert.Contains("对不起，您输入不正确，请重新输入!", a.Body);
            a.PostBack("/WebPage/Index-XiangmuDabian.aspx", "txttitle", deal.ToString());
            Assert.Equal(2, Regex.Matches(a.Body, "Index-XiangmuDabianEdit.aspx\\?id=").Count);
            a.PostBack("/webpage/Index-XiangmuDabianEdit.aspx?id=" + first, "comment", "Within 7 days.");
            Assert.Contains("项目答疑答复成功！", a.Body);
            a.PostBack("/WebPage/Index-XiangmuDabian_Content.aspx?Id=" + second, "comment", "Weekends and holidays too?");
            Assert.Contains("修改成功!", a.Body);
            Assert.Equal("Weekends and holidays too?", site.Sql("select Content from Ask where Id=@p0", second));

            string page = new Browser(site).Get("/team/ask.aspx?id=" + deal);
            Assert.Contains("Can I return it?", page);
            Assert.Contains("Within 7 days.", page);
        }

        [Fact]
        public void AManagerWithoutTheDealRightIsSentAway()
        {
            // The rights string {help} opens the deal questions page, but the create page ends on
            // the login page with the no-right message, and the ajax detail refuses too.
            Browser a = site.User("{help}");
            a.Get("/WebPage/Index-XiangmuDabian.aspx");
            Assert.Equal("/WebPage/Index-XiangmuDabian.aspx", a.Url);
            a.Get("/WebPage/Project_XinjianXiangmu.aspx");
            Assert.Equal("/account/login.aspx", a.Url);
            Assert.Contains("没有权限进行此操作", a.Body);
            Assert.Contains("您没有项目管理的操作权限", a.Get("/ajax/manage.aspx?action=teamdetail&id=1"));
        }
    }
}
