using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>Admin back office on the running site: dashboard, deals (create, edit, lists by
    /// state, copy, delete, detail), notices about a deal, deal questions, rights.</summary>
    [Collection("Site")]
    public class AdminDealTests
    {
        readonly SiteFixture site;
        public AdminDealTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 9); }

        object Sql(string sql, params object[] values)
        {
            using (SqlCommand cmd = new SqlCommand(sql, new SqlConnection(site.ConnectionString)))
            {
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.Connection.Open();
                try { return cmd.ExecuteScalar(); } finally { cmd.Connection.Close(); }
            }
        }

        /// <summary>A new user, made manager with the given rights ({team}{help}...) when auth is
        /// not null, logged in.</summary>
        Browser User(string auth, out string name)
        {
            name = NewName("l");
            Browser b = new Browser(site);
            b.PostBack("/account/signup.aspx", "email", name + "@example.com", "username", name, "password", "pw1234",
                "passwordconfirm", "pw1234", "mobile", "13900000001", "city", "0", "loginsubmit", "注册");
            if (auth != null) Sql("update [User] set Manager='Y', Auth=@p1 where Username=@p0", name, auth);
            b.PostBack("/account/login.aspx", "email", name, "password", "pw1234", "loginsubmit", "登录");
            return b;
        }

        /// <summary>A deal of the given times (days from now) and sold number, in city 0 unless given.</summary>
        int Deal(string title, int beginDays, int endDays, int now, int city = 0)
        {
            return Convert.ToInt32(Sql("insert into Team(User_id,Title,Summary,City_id,Group_id,Partner_id,Team_price,Market_price,Product,Per_number,Min_number,Max_number," +
                "Now_number,Image,Credit,Delivery,Team_type,Conduser,Buyonce,Bulletin,Sort_order,Expire_time,Begin_time,End_time) values" +
                "(1,@p0,'',@p4,0,0,5,10,@p0,0,2,0,@p3,'',0,'coupon','normal','Y','N','',0,@p2,@p1,@p2); select @@IDENTITY",
                title, DateTime.Now.AddDays(beginDays), DateTime.Now.AddDays(endDays), now, city));
        }

        /// <summary>Posts fields and one file as multipart/form-data in the browser's session, after
        /// the hidden fields of the page when viewState; returns the page it ends on.</summary>
        string Multipart(Browser b, string path, bool viewState, string fileField, string fileName, byte[] file, params string[] fields)
        {
            List<string> all = new List<string>();
            if (viewState)
                foreach (Match m in Regex.Matches(b.Get(path), "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
                    all.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            all.AddRange(fields);
            MemoryStream body = new MemoryStream();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < all.Count; i += 2)
                sb.Append("--xb\r\nContent-Disposition: form-data; name=\"" + all[i] + "\"\r\n\r\n" + all[i + 1] + "\r\n");
            sb.Append("--xb\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            byte[] head = Encoding.UTF8.GetBytes(sb.ToString()), tail = Encoding.ASCII.GetBytes("\r\n--xb--\r\n");
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + site.Port + path);
            req.Method = "POST";
            req.CookieContainer = b.Cookies;
            req.ContentType = "multipart/form-data; boundary=xb";
            using (Stream s = req.GetRequestStream()) { s.Write(head, 0, head.Length); s.Write(file, 0, file.Length); s.Write(tail, 0, tail.Length); }
            using (WebResponse res = req.GetResponse())
            using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                return res.ResponseUri.AbsolutePath + "\n" + r.ReadToEnd();
        }

        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVQI12P4z8AAAAMBAQAY3Y2wAAAAAElFTkSuQmCC");

        static string[] DealFields(string title, string price)
        {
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
            string name;
            Browser a = User("", out name);
            a.Get("/WebPage/Index_Index.aspx");
            Assert.Equal("/WebPage/Index_Index.aspx", a.Url);
            Assert.Contains("<li id=\"HeaderControl1_index\" class=\"dangqian\">", a.Body);
            Assert.Contains("<li class=\"dangqian\"><a href=\"/WebPage/Index_Index.aspx\">", a.Body);
            Assert.Contains("用户 " + Sql("select count(*) from [User]") + " 个", a.Body);
            a.Get("/WebPage/logout.aspx");
            Assert.Equal("/index.aspx", a.Url);
            a.Get("/WebPage/Index_Index.aspx");
            Assert.Equal("/account/login.aspx", a.Url);
        }

        [Fact]
        public void DealCreatedWithItsFieldsAndImageThenEditedAndAMissingPriceRefused()
        {
            string name, title = NewName("deal"), bad = NewName("deal");
            Browser a = User("{team}", out name);
            string page = Multipart(a, "/WebPage/Project_XinjianXiangmu.aspx", true, "Image", "a.png", Png, DealFields(title, "100"));
            Assert.StartsWith("/WebPage/Project_DangqianXiangmu.aspx\n", page);
            Assert.Contains("添加成功", page);
            int id = Convert.ToInt32(Sql("select Id from Team where Title=@p0 and Team_price=50 and Market_price=100 and Bulletin='{颜色:[红],}' and Delivery='coupon' and Address='Road 1'", title));
            string image = Convert.ToString(Sql("select Image from Team where Id=@p0", id));
            Assert.StartsWith("/upfile/team/", image);
            Assert.True(File.Exists(site.SiteRoot + image));

            Assert.Contains("参数不合法！", Multipart(a, "/WebPage/Project_XinjianXiangmu.aspx", true, "Image", "", new byte[0], DealFields(bad, "")));
            Assert.Equal(0, Sql("select count(*) from Team where Title=@p0", bad));

            a.PostBack("/WebPage/Project_BianjiXiangmu.aspx?id=" + id, DealFields(title + "x", "90"));
            Assert.Contains("更新成功", a.Body);
            Assert.Equal(90m, Sql("select Market_price from Team where Id=@p0 and Title=@p1 and Image=@p2", id, title + "x", image));

            string json = Multipart(a, "/upload.aspx?immediate=1", false, "filedata", "b.png", Png);
            Match url = Regex.Match(json, "\"err\":\"\",\"msg\":\"!(/upfile/team/[^\"]+)\"");
            Assert.True(url.Success, json);
            Assert.True(File.Exists(site.SiteRoot + url.Groups[1].Value));
            Assert.Contains("图片格式不正确！", Regex.Unescape(Multipart(a, "/upload.aspx", false, "filedata", "b.txt", Png)));
        }

        [Fact]
        public void DealListsShowEachStateAndCopyDeleteAndDetailWork()
        {
            string name, tag = NewName("list");
            Browser a = User("{team}", out name);
            Deal(tag + "current", -1, 2, 0);
            int coming = Deal(tag + "coming", 1, 2, 0),
                success = Deal(tag + "success", -3, -1, 5), failed = Deal(tag + "failed", -3, -1, 1);
            string[] pages = { "Dangqian", "WeiKaishi", "Chenggong", "Shibai" };
            string[] states = { "current", "coming", "success", "failed" };
            for (int i = 0; i < pages.Length; i++)
            {
                string path = "/WebPage/Project_" + pages[i] + (i == 1 ? "xiangmu.aspx" : "Xiangmu.aspx");
                string box = Regex.Match(a.Get(path), "name=\"([^\"]*\\$txtTitle)\"").Groups[1].Value;
                a.PostBack(path, box, tag, "btnselect", "筛选");
                Assert.Equal(new[] { tag + states[i] }, ToTitles(a.Body));
            }

            a.Get("/WebPage/Project_WeiKaishixiangmu.aspx?add=" + coming);
            Assert.Contains("复制成功", a.Body);
            int copy = Convert.ToInt32(Sql("select max(Id) from Team where Title=@p0", tag + "coming"));
            Assert.NotEqual(coming, copy);
            Assert.Contains("href='Project_WeiKaishixiangmu.aspx?remove=" + copy + "&pagenum=1'", a.Body);
            a.Get("/WebPage/Project_WeiKaishixiangmu.aspx?remove=" + copy + "&pagenum=1");
            Assert.Contains("删除成功", a.Body);
            Sql("insert into [Order](User_id,Team_id,State,Quantity,Create_time) values(1,@p0,'pay',1,@p1)", success, DateTime.Now);
            a.Get("/WebPage/Project_ChenggongXiangmu.aspx?remove=" + success);
            Assert.Contains("项目已成交，不能删除,删除失败", a.Body);
            Assert.Equal(1, Sql("select count(*) from Team where Id in (@p0,@p1)", success, copy));

            a.Get("/ajax/manage.aspx?action=teamdetail&id=" + failed);
            Assert.Contains("\"type\":\"dialog\"", a.Body);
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
            int city = new Random().Next(100000, 999999);
            string name, title = NewName("notice");
            int deal = Deal(title, -1, 2, 0, city);
            string[] mails = { NewName("m") + "@example.com", NewName("m") + "@example.com" };
            foreach (string m in mails) Sql("insert into Mailer(Email,City_id,Secret) values(@p0,@p1,@p0)", m, city);
            Sql("insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('13711111111',@p0,'a','Y'); insert into Smssubscribe(Mobile,City_id,Secret,Enable) values('13722222222',@p0,'b','Y')", city);
            Browser a = User("{team}", out name);
            object uid = Sql("select Id from [User] where Username=@p0", name);
            Sql("insert into [Order](User_id,Team_id,State,Quantity,Mobile,Create_time) values(@p2,@p0,'pay',2,'13633333333',@p1); " +
                "insert into [Order](User_id,Team_id,State,Quantity,Mobile,Create_time) values(@p2,@p0,'pay',1,'13644444444',@p1)", deal, DateTime.Now, uid);

            // the SMS stand-in start.sh runs logs "time<TAB>CorpID<TAB>Mobile<TAB>Content" a message in DATA_DIR/sms.log
            string log = Path.Combine(Path.GetDirectoryName(site.SiteRoot), "data", "sms.log");
            int before = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            Func<List<string>> sms = () => new List<string>(File.ReadAllLines(log)).GetRange(before, File.ReadAllLines(log).Length - before).ConvertAll(l => l.Split('\t')[2]);
            StringBuilder smtp = new StringBuilder();
            object[] settings = new object[8];
            using (SqlConnection c = new SqlConnection(site.ConnectionString))
            {
                c.Open();
                SqlDataReader r = new SqlCommand("select mailhost,mailport,mailuser,mailpass,mailfrom,mailinterval,smsuser,smspass from [System] where Id=1", c).ExecuteReader();
                r.Read();
                r.GetValues(settings);
            }
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (Process mail = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                mail.OutputDataReceived += (s, e) => { lock (smtp) smtp.Append(e.Data).Append('\n'); };
                mail.BeginOutputReadLine();
                Sql("update [System] set mailhost='127.0.0.1',mailport=@p0,mailuser='u',mailpass='p',mailfrom='site@example.com',mailinterval=0,smsuser='corp',smspass='pw' where Id=1", port.ToString());
                for (int i = 0; i < 50 && !Listens(port); i++) Thread.Sleep(200);
                try
                {
                    a.Get("/ajax/manage.aspx?action=teamcoupon&id=" + deal);
                    Assert.Equal(3, Sql("select count(*) from Coupon where Team_id=@p0 and Sms=1", deal));
                    Assert.Equal(new[] { "13900000001", "13900000001", "13900000001" }, sms());
                    for (int nid = 0; nid < 3; nid++) Assert.Contains("X.misc.noticesms(" + deal + "," + (nid + 1) + ")", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=" + nid));
                    Assert.Contains("发送完毕", a.Get("/ajax/manage.aspx?action=noticesms&id=" + deal + "&nid=3"));
                    List<string> buyers = sms().GetRange(3, 3);
                    buyers.Sort();
                    Assert.Equal(new[] { "13633333333", "13633333333", "13644444444" }, buyers);
                    Assert.Contains("noticenextsms(" + deal + ",2)", a.Get("/ajax/manage.aspx?action=noticesmssubscribe&id=" + deal + "&nid=0"));
                    Assert.Equal("13711111111,13722222222", sms()[6]);
                    Assert.Contains("订阅短信发送完毕", a.Get("/ajax/manage.aspx?action=noticesmssubscribe&id=" + deal + "&nid=2"));
                    for (int nid = 0; nid < 2; nid++) Assert.Contains("X.misc.noticenext(" + deal + "," + (nid + 1) + ")", a.Get("/ajax/manage.aspx?action=noticesubscribe&id=" + deal + "&nid=" + nid));
                    Assert.Contains("订阅邮件发送完毕", a.Get("/ajax/manage.aspx?action=noticesubscribe&id=" + deal + "&nid=2"));
                }
                finally
                {
                    Sql("update [System] set mailhost=@p0,mailport=@p1,mailuser=@p2,mailpass=@p3,mailfrom=@p4,mailinterval=@p5,smsuser=@p6,smspass=@p7 where Id=1", settings);
                    mail.Kill();
                    mail.WaitForExit();
                }
            }
            foreach (string m in mails)
            {
                Match sent = Regex.Match(smtp.ToString(), "To: " + Regex.Escape(m) + "\n[\\s\\S]*?\n\n([A-Za-z0-9+/=\n]+)-+ END MESSAGE");
                Assert.True(sent.Success, smtp.ToString());
                string html = Encoding.UTF8.GetString(Convert.FromBase64String(sent.Groups[1].Value.Replace("\n", "")));
                Assert.Contains(">" + title + "</a>", html);
                Assert.Contains("unsubscribe.aspx?code=" + m, html);
            }
        }

        static bool Listens(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public void QuestionAnsweredByTheAdminShowsOnTheDealsAskPage()
        {
            string asker, admin;
            int deal = Deal(NewName("ask"), -1, 2, 0);
            Browser u = User(null, out asker);
            foreach (string q in new[] { "Can I return it?", "Weekends too?" })
                u.PostBack("/team/ask.aspx?id=" + deal, "consult_content", q, "commit", "提交");
            int first = Convert.ToInt32(Sql("select min(Id) from Ask where Team_id=@p0", deal)), second = first + 1;

            Browser a = User("{help}", out admin);
            a.PostBack("/WebPage/Index-XiangmuDabian.aspx", "txttitle", "abc");
            Assert.Contains("对不起，您输入不正确，请重新输入!", a.Body);
            a.PostBack("/WebPage/Index-XiangmuDabian.aspx", "txttitle", deal.ToString());
            Assert.Equal(2, Regex.Matches(a.Body, "Index-XiangmuDabianEdit.aspx\\?id=").Count);
            a.PostBack("/webpage/Index-XiangmuDabianEdit.aspx?id=" + first, "comment", "Within 7 days.");
            Assert.Contains("项目答疑答复成功！", a.Body);
            a.PostBack("/WebPage/Index-XiangmuDabian_Content.aspx?Id=" + second, "comment", "Weekends and holidays too?");
            Assert.Contains("修改成功!", a.Body);
            Assert.Equal("Weekends and holidays too?", Sql("select Content from Ask where Id=@p0", second));

            string page = new Browser(site).Get("/team/ask.aspx?id=" + deal);
            Assert.Contains("Can I return it?", page);
            Assert.Contains("Within 7 days.", page);
        }

        [Fact]
        public void AManagerWithoutTheDealRightIsSentAway()
        {
            string name;
            Browser a = User("{help}", out name);
            a.Get("/WebPage/Index-XiangmuDabian.aspx");
            Assert.Equal("/WebPage/Index-XiangmuDabian.aspx", a.Url);
            a.Get("/WebPage/Project_XinjianXiangmu.aspx");
            Assert.Equal("/account/login.aspx", a.Url);
            Assert.Contains("没有权限进行此操作", a.Body);
            Assert.Contains("您没有项目管理的操作权限", a.Get("/ajax/manage.aspx?action=teamdetail&id=1"));
        }
    }
}
