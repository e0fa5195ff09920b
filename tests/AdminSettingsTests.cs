/*
 * Drives the admin settings and tool pages of the running site as a browser would, then checks
 * each change where it takes effect: on public pages, in files under the site root, in the
 * database through site.Sql, in mail caught by SmtpReceiver and in the SMS lines from site.Sms.
 * Settings changed through site.Settings are scoped to using blocks, and the site title is put
 * back in a finally block. Sales builds a city, a deal, two buyers, their orders and coupons for
 * the export and statistics tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Admin back office on the running site: settings, bulletins and ad slots, API templates,
    /// backup and restore, surveys, SMS, exports and statistics, each checked where it shows.</summary>
    [Collection("Site")]
    public class AdminSettingsTests
    {
        readonly SiteFixture site;
        public AdminSettingsTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName() { return SiteFixture.NewName("s"); }

        Browser Admin() { return site.User("{admin}{market}"); }

        int Deal(string title, int city)
        {
            // Begun an hour ago in the given city; no end time is set here.
            return site.Deal("Title", title, "City_id", city, "Team_price", 5, "Market_price", 10, "Conduser", "Y", "Begin_time", DateTime.Now.AddHours(-1));
        }

        [Fact]
        public void SettingsShowOnTheFrontEndAndMailGoesToTheSmtpHostSetThere()
        {
            Browser a = Admin();
            // The old title is read first so the finally below can put it back even when the
            // front-page check fails.
            string title = "站" + NewName(), before = Convert.ToString(site.Sql("select sitetitle from [System] where Id=1"));
            Assert.Contains("设置成功", a.Submit("/WebPage/SheZhi_Jiben.aspx", "sitetitle", title, "save", "保存"));
            try { Assert.Contains(title, new Browser(site).Get("/index.aspx")); }
            finally { a.Submit("/WebPage/SheZhi_Jiben.aspx", "sitetitle", before, "save", "保存"); }
            Browser manager = site.User("{team}");
            // A user made with the {team} rights string is refused the settings page and ends
            // elsewhere.
            Assert.Contains("没有权限进行此操作", manager.Get("/WebPage/SheZhi_Jiben.aspx"));
            Assert.NotEqual("/WebPage/SheZhi_Jiben.aspx", manager.Url);

            using (SmtpReceiver mail = new SmtpReceiver())
            using (site.Settings("mailhost", "", "mailport", "25", "mailfrom", "", "mailuser", "", "mailpass", "", "mailinterval", 0))
            {
                Assert.Contains("设置成功", a.Submit("/WebPage/SheZhi_Youjian.aspx", "mail_host", "127.0.0.1", "mail_port", mail.Port.ToString(),
                    "mail_form", "site@example.com", "mail_user", "u", "mail_pass", "p", "mail_interval", "0"));
                string friend = NewName() + "@example.com";
                Assert.Contains("邮件发送成功", a.Post("/account/invite.aspx", "recipients", friend, "invitation_content", "hi"));
                Assert.NotEqual("", mail.To(friend));
            }
        }

        [Fact]
        public void BulletinsAndAdSlotsShowOnTheCityHomePage()
        {
            Browser a = Admin();
            string ename = NewName(), bulletin = "公告" + ename, ad = "广告" + ename;
            int city = site.City(ename);
            Deal("团购" + ename, city);
            Assert.Contains("设置成功", a.Submit("/WebPage/Shezhi-GongGao.aspx", "bulletin" + city, bulletin));
            Assert.Contains(bulletin, new Browser(site).Get("/index.aspx?ename=" + ename));
            a.Submit("/WebPage/SheZhi_GuangGao.aspx", "locationname", ad, "ddllocation", "1", "ddldisplay", "1", "txthtml", "<b>" + ad + "</b>", "Button2", "保存");
            Assert.Equal("/WebPage/SheZhi_GongGaoList.aspx", a.Url);
            Assert.Contains(ad, a.Body);
            // The ad is checked on the city home page only while needmoretuan is 1, along with the
            // bulletin.
            using (site.Settings("needmoretuan", 1))
            {
                string home = new Browser(site).Get("/index.aspx?ename=" + ename);
                Assert.Contains("<b>" + ad + "</b>", home);
                Assert.Contains(bulletin, home);
            }
            Assert.Contains("您输入的参数非法", a.Get("/WebPage/SheZhi_GuangGao.aspx?id=x"));
        }

        [Fact]
        public void ApiTemplateIsWrittenInsideApitemplateAndReadByApiPage()
        {
            Browser a = Admin();
            string name = NewName();
            // The key is given with a leading ../, yet the file is expected inside the apitemplate
            // folder, and API.aspx with the bare name must fill {网站名称} with the sitename of System
            // row 1.
            a.Submit("/WebPage/SheZhi_api.aspx", "txtapi", "../" + name, "txtcontent", "<site>{网站名称}</site>", "commit", "提交");
            Assert.True(File.Exists(Path.Combine(site.SiteRoot, "apitemplate", name + ".htm")));
            string sitename = Convert.ToString(site.Sql("select sitename from [System] where Id=1"));
            Assert.Contains("<site>" + sitename + "</site>", new Browser(site).Get("/API.aspx?key=" + name));
        }

        [Fact]
        public void RestoringABackupBringsBackADeletedRow()
        {
            Browser a = Admin();
            string name = "链接" + NewName();
            int id = site.Insert("insert into Friendlink (Title,Url,Logo,Sort_order) values (@p0,'http://example.com','',0)", name);
            // A single-table backup with no table name is refused with a table choice error.
            Assert.Contains("数据表选择错误", a.Post("/WebPage/Index_ShujuBeifen.aspx", "buttontype", "开始备份", "bfzl", "one", "tablename", ""));
            Assert.Contains("备份成功", a.Post("/WebPage/Index_ShujuBeifen.aspx", "buttontype", "开始备份", "bfzl", "one", "tablename", "Friendlink"));
            site.Sql("delete from Friendlink where Id=@p0", id);
            Assert.Contains("请选择您要恢复的数据库文件", a.Post("/webpage/index-shujuhuifu.aspx", "buttontype", "恢复"));
            // The backup file is found by its name, the table name and an underscore, in the
            // restore page's filename field.
            string file = Regex.Match(a.Get("/webpage/index-shujuhuifu.aspx"), "name=\"filename\" value=\"(Friendlink_[^\"]+)\"").Groups[1].Value;
            Assert.Contains("[Title] nvarchar(128) null,", File.ReadAllText(Path.Combine(site.SiteRoot, "backup", file)));
            Assert.Contains("恢复成功", a.Post("/webpage/index-shujuhuifu.aspx", "buttontype", "恢复", "filename", file));
            Assert.Equal(name, site.Sql("select Title from Friendlink where Id=@p0", id));
        }

        [Fact]
        public void BackupKeepsBinaryValuesAndALargeRestoreKeepsTextSplitAcrossItsChunks()
        {
            Browser a = Admin();
            string table = NewName();
            // A table of its own with one varbinary value checks that the backup writes binary
            // data that the restore turns back into the same three bytes.
            site.Sql("create table [" + table + "] (Id int identity(1,1) primary key, Data varbinary(16) null)");
            site.Sql("insert into [" + table + "] (Data) values (0x00FF10)");
            Assert.Contains("备份成功", a.Post("/WebPage/Index_ShujuBeifen.aspx", "buttontype", "开始备份", "bfzl", "one", "tablename", table));
            string file = Regex.Match(a.Get("/webpage/index-shujuhuifu.aspx"), "name=\"filename\" value=\"(" + table + "_[^\"]+)\"").Groups[1].Value;
            site.Sql("delete from [" + table + "]");
            Assert.Contains("恢复成功", a.Post("/webpage/index-shujuhuifu.aspx", "buttontype", "恢复", "filename", file));
            Assert.Equal(new byte[] { 0, 255, 16 }, site.Sql("select Data from [" + table + "]"));
            site.Sql("drop table [" + table + "]");

            // the restore reads 512000 bytes at a time; the title's first character starts one byte before that
            string name = "链接" + NewName(), insert = ";\r\ninsert into [Friendlink] (Title,Url,Logo,Sort_order) values ('";
            // insert.Insert(3, ...) puts spaces after the leading ;\r\n so the prefix is exactly
            // 511999 characters, all ASCII; written as UTF-8 without a BOM it fills bytes 0 to
            // 511998, so the three UTF-8 bytes of 链 are bytes 511999 to 512001, one in the first
            // chunk and two in the next.
            File.WriteAllText(Path.Combine(site.SiteRoot, "backup", name + ".sql"),
                insert.Insert(3, new string(' ', 511999 - insert.Length)) + name + "','http://example.com','',0);\r\n", new System.Text.UTF8Encoding(false));
            Assert.Contains("恢复成功", a.Post("/webpage/index-shujuhuifu.aspx", "buttontype", "恢复", "filename", name + ".sql"));
            // Exactly one row with the title means the character split over the chunks came
            // through whole.
            Assert.Equal(1, site.Sql("select count(*) from Friendlink where Title=@p0", name));
        }

        [Fact]
        public void SurveyQuestionMadeHereIsAnsweredOnTheVotePageAndCountedHere()
        {
            Browser a = Admin();
            string title = "问题" + NewName();
            a.Post("/WebPage/AddDiaochaWenti.aspx", "title", title, "type", "radio", "is_show", "1", "order", "0");
            string q = Convert.ToString(site.Sql("select Id from vote_question where Title=@p0", title));
            a.Get("/WebPage/DiaoCha_Wenti_Bianji.aspx?edit=" + q);
            Assert.Equal("/WebPage/DiaoCha_Bianji.aspx?bianji=" + q, a.Url);
            a.Post("/WebPage/DiaoCha_Bianji.aspx", "id", q, "title", title + "改", "type", "radio", "is_show", "1", "order", "0");
            // Two options, each with is_input 1 so a vote may carry a text; the page after the
            // second one lists 乙.
            foreach (string option in new[] { "甲", "乙" })
                a.Post("/WebPage/DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=" + q, "question_id", q, "name", option, "is_br", "0", "is_input", "1", "is_show", "1", "order", "0");
            Assert.Contains("<td width='300'>乙</td>", a.Body);
            string op = Convert.ToString(site.Sql("select Id from vote_options where question_id=@p0 and name='乙'", q));
            Browser v = site.User();
            string voter = v.Name;
            Assert.Contains(title + "改", v.Get("/vote/index.aspx"));
            // The voter picks 乙 and writes a reason tagged with their name; the admin's result
            // page must then count 1 for 乙 and the content page show the reason.
            Assert.Contains("调查结果已提交", v.PostBack("/vote/index.aspx", "q", q, "op" + q, op, "txt" + op, "理由" + voter, "submit", "提交"));
            Assert.Contains("<td width='300'>乙</td><td width='100'>1(人次)</td>", a.Get("/WebPage/Diaocha_Fankui_Xiangqing.aspx?xiangqing=" + q + "&title=t"));
            Assert.Contains("理由" + voter, a.Get("/WebPage/Diaocha_Fankui_Xiangqing_Content.aspx?content=" + op + "&xiangqing=" + q));
        }

        [Fact]
        public void SmsReachTheProviderOnlyWithAnSmsAccount()
        {
            Browser a = Admin();
            int before = site.Sms().Count;
            using (site.Settings("smsuser", "", "smspass", ""))
            {
                // With the SMS account emptied a bulk send fails; once the form sets user corp and
                // password pw, a bulk send to two numbers and a single send succeed.
                Assert.Contains("发送失败", a.Post("/WebPage/YingXiao_DuanxinQunfa.aspx", "phones", "13511111111", "content", "hi"));
                Assert.Contains("设置成功", a.Submit("/WebPage/SheZhi_Duanxin.aspx", "sms_user", "corp", "sms_pass", "pw"));
                Assert.Contains("发送成功", a.Post("/WebPage/YingXiao_DuanxinQunfa.aspx", "phones", "13511111111,13522222222", "content", "群发"));
                Assert.Contains("13533333333", a.Get("/ajax/misc.aspx?action=sms&v=13533333333"));
                Assert.Contains("call_succ()", a.Post("/ajax/misc.aspx", "action", "smssend", "v", "13533333333", "content", "单发"));
                // Each recorded line is the account user, the numbers and the text, tab separated;
                // the bulk send is one line with both numbers joined by a comma.
                Assert.Equal(new[] { "corp\t13511111111,13522222222\t群发", "corp\t13533333333\t单发" }, site.Sms(before));
            }
        }

        /// <summary>A deal in a new city bought by two users of that city (paid by balance and in
        /// cash) on the given day, each with a coupon, the second one used.</summary>
        int Sales(out string[] users, DateTime paid)
        {
            string ename = NewName();
            int city = site.City(ename), deal = Deal("团购" + ename, city);
            users = new string[2];
            for (int i = 0; i < 2; i++)
            {
                Browser b = site.User(null, city);
                users[i] = b.Name;
                int user = b.Id;
                // Buyer 0 pays by credit for 1 piece: Money 0, Origin 5, Credit 5; buyer 1 pays
                // cash for 2 pieces: Money 10, Origin 10, Credit 0. Create and pay times both take
                // the given moment.
                int order = site.Insert("insert into [Order] (Pay_id,Service,User_id,Team_id,City_id,State,Quantity,Express,Express_id,Price,Money,Origin,Credit,Create_time,Pay_time)"
                    + " values (@p0,@p1,@p2,@p3,@p4,'pay',@p5,'N',0,5,@p6,@p7,@p8,@p9,@p9)",
                    "p" + users[i], i == 0 ? "credit" : "cash", user, deal, city, i + 1, i * 10m, (i + 1) * 5m, i == 0 ? 5m : 0m, paid);
                // Coupon Id is the user name without its first character and the secret is x plus
                // the name; the first coupon is unused (N), the second used (Y).
                site.Sql("insert into Coupon (Id,User_id,Partner_id,Team_id,Order_id,Secret,Consume,Expire_time,Create_time) values (@p0,@p1,0,@p2,@p3,@p4,@p5,@p6,@p7)",
                    users[i].Substring(1), user, deal, order, "x" + users[i], i == 0 ? "N" : "Y", DateTime.Now.AddDays(30), DateTime.Now);
            }
            return deal;
        }

        [Fact]
        public void ExportsHoldTheRowsEntered()
        {
            Browser a = Admin();
            string[] users;
            int deal = Sales(out users, DateTime.Now);
            int city = Convert.ToInt32(site.Sql("select City_id from Team where Id=@p0", deal));
            string mobiles = a.Post("/WebPage/YingXiao_ShujuXiazai.aspx", "city_id", city.ToString());
            // The filters list every value (new and old users, both genders, both services, both
            // receive states) so both buyers fall in each export.
            string buyers = a.Post("/WebPage/YingXiao_ShujuXiazai_User.aspx", "city_id", city.ToString(), "newbie", "Y,N", "gender", "M,F");
            string orders = a.Post("/WebPage/YingXiao_ShujuXiazai_Team.aspx", "team_id", deal.ToString(), "state[]", "pay", "service[]", "credit,cash", "receive", "0,1");
            string coupons = a.Post("/WebPage/YingXiao_ShujuXiazai_Youhui.aspx", "team_id", deal.ToString(), "consume[]", "N,Y");
            foreach (string u in users)
            {
                Assert.Contains(u + "@example.com", mobiles);
                Assert.Contains("<td>" + u + "</td>", buyers);
                Assert.Contains("<td>" + u + "@example.com</td>", orders);
                Assert.Contains("<td>x" + u + "</td>", coupons);
            }
            // Only the second coupon is consumed, so the coupon export must show the used state.
            Assert.Contains("<td>已使用</td>", coupons);
            // The same deal asked for with service cash alone and no state[] must report
            // ERR_NO_DATA, though the second order was paid in cash.
            Assert.Contains("ERR_NO_DATA", a.Post("/WebPage/YingXiao_ShujuXiazai_Team.aspx", "team_id", deal.ToString(), "service[]", "cash"));
        }

        [Fact]
        public void StatisticsShowTheSales()
        {
            Browser a = Admin();
            string[] users;
            // a day of their own, years back, so that only these sales fall in it
            DateTime day = DateTime.Today.AddDays(-1000 - new Random().Next(5000));
            // Paid at noon so both sales fall inside a range that begins and ends on that date.
            int deal = Sales(out users, day.AddHours(12));
            string[] range = { "beginTime", day.ToString("yyyy-MM-dd"), "endTime", day.ToString("yyyy-MM-dd"), "Button1", "统计" };
            string perUser = a.Submit("/WebPage/Tongji_tuan_UserOrder.aspx", range);
            foreach (string u in users) Assert.Contains("<td>" + u + "</td>", perUser);
            Assert.Contains("时间格式有错误", a.Submit("/WebPage/Tongji_tuan_UserOrder.aspx", "beginTime", "x", "Button1", "统计"));
            // Totals of the deal over that day: 1 + 2 = 3 pieces bought and Origin 5 + 10 = 15
            // received.
            Assert.Contains("购买数量：3; 项目收款: 15", a.Submit("/WebPage/Tongji_tuan_Team.aspx", new List<string>(range) { "teamid", deal.ToString() }.ToArray()));
            // With checkUser on, the order statistics must name the second buyer.
            Assert.Contains(users[1], a.Submit("/WebPage/Tongji_tuan_Order.aspx", new List<string>(range) { "checkUser", "on" }.ToArray()));
            Assert.Contains(users[0] + "@example.com", a.Get("/WebPage/Tongji.aspx"));
        }
    }
}
