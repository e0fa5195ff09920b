using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The visitor pages on the running site: cities, deal lists, merchants, help, the
    /// widget, feeds, unsubscribing, the locale switch, deal questions, feedback and reviews.</summary>
    [Collection("Site")]
    public class FrontEndTests
    {
        readonly SiteFixture site;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own tag; rows named
        /// after it stay apart from other tests' rows in the shared database.
        /// </summary>
        readonly string tag = "f" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Every test in the "Site" collection shares one fixture, and each one first makes sure
        /// the site is installed.
        /// </summary>
        public FrontEndTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        /// <summary>A deal of the city running from begin to end days from now.</summary>
        int Deal(string title, int city, string type, int begin, int end, int partner = 0, int now = 5)
        {
            // Team_price 88 over Market_price 200 is 0.44, which the pages show as "4.4折" and the
            // API as rebate 4.4. Now_number is the buyer count, 5 unless given.
            return site.Deal("Title", title, "Summary", title, "City_id", city, "Partner_id", partner, "Team_price", 88, "Market_price", 200, "Now_number", now,
                "Per_number", 1, "Team_type", type, "Begin_time", DateTime.Now.AddDays(begin), "End_time", DateTime.Now.AddDays(end));
        }

        [Fact]
        public void CityPageListsCitiesByLetterAndSelectsOne()
        {
            int id = site.City(tag);
            Browser b = new Browser(site);
            b.Get("/city.aspx");
            // The link must sit on the same line as its letter heading; [^\n]* cannot cross a line
            // break.
            Assert.Matches("<dt>T</dt>\\s*<dd>[^\\n]*<a href=\"/city.aspx\\?ename=" + tag + "\">" + tag + "</a>", b.Body);
            b.Get("/city.aspx?ename=" + tag);
            // Choosing a city redirects to the home page and stores the city id in the "cityid"
            // cookie.
            Assert.Equal("/index.aspx", b.Url);
            // The cookie jar is read for the site's own address and port, where the cookie was
            // set.
            Assert.Equal(id.ToString(), b.Cookies.GetCookies(new Uri("http://127.0.0.1:" + site.Port + "/"))["cityid"].Value);
        }

        [Fact]
        public void DealListsShowTheirKindOfDealAndPage()
        {
            int city = site.City(tag);
            // Nine current deals are more than the first page of eight titles holds.
            for (int i = 1; i <= 9; i++) Deal(tag + "now" + i, city, "normal", -1, 1);
            // This deal ended three days ago with no buyers, so the past list shows it as failed
            // with a count of 0.
            Deal(tag + "past", city, "normal", -5, -3, 0, 0);
            Deal(tag + "goods", city, "goods", -1, 300);
            Deal(tag + "sec", city, "seconds", -1, 300);
            Browser b = new Browser(site);
            // The deal lists follow the city chosen here through the cookie.
            b.Get("/city.aspx?ename=" + tag);
            b.Get("/team/current.aspx");
            Assert.Contains(tag + "今日团购", b.Body);
            Assert.Contains("4.4折", b.Body);
            Assert.DoesNotContain(tag + "past", b.Body);
            Assert.Equal(8, Regex.Matches(b.Body, "<h4>").Count);
            // A WebForms postback from the "pager" control with argument 2 asks for page 2.
            b.PostBack(b.Url, "__EVENTTARGET", "pager", "__EVENTARGUMENT", "2");
            Assert.Equal(3, Regex.Matches(b.Body, "<h4>").Count);
            b.Get("/team/index.aspx");
            Assert.Contains(tag + "past</a></h4><p class=\"total\"><strong class=\"count\">0</strong>人购买，失败", b.Body);
            // The past list leaves out deals that are still running.
            Assert.DoesNotContain(tag + "now1", b.Body);
            Assert.Contains(tag + "goods", b.Get("/team/goods.aspx"));
            // The goods list leaves out normal deals.
            Assert.DoesNotContain(tag + "now1", b.Body);
            Assert.Contains(tag + "sec", b.Get("/team/seconds.aspx"));
        }

        [Fact]
        public void MerchantDirectoryAndProfile()
        {
            // Only Open='Y' merchants are listed. Create_time is a day ahead, later than partners
            // other tests create now.
            int open = site.Insert("insert into Partner (Title,Phone,Other,[Open],Create_time) values (@p0,'010-1',@p1,'Y',@p2)", tag + "open", "老店", DateTime.Now.AddDays(1));
            site.Sql("insert into Partner (Title,[Open],Create_time) values (@p0,'N',@p1)", tag + "closed", DateTime.Now.AddDays(1));
            // City 0 with seven buyers gives the profile line "共 1 期团购，7 人参加".
            Deal(tag + "deal", 0, "normal", -1, 1, open, 7);
            Browser b = new Browser(site);
            b.Get("/partner/index.aspx");
            Assert.Contains("<a href=\"/partner.aspx?id=" + open + "\" title=\"" + tag + "open\"", b.Body);
            Assert.DoesNotContain(tag + "closed", b.Body);
            b.Get("/partner.aspx?id=" + open);
            Assert.Contains("<h2>" + tag + "open</h2>", b.Body);
            Assert.Contains("共 1 期团购，7 人参加", b.Body);
            Assert.Contains(tag + "deal</a>", b.Body);
            // An id that is not a number gets the error text rather than a profile.
            b.Get("/partner.aspx?id=x" + open);
            Assert.Contains("参数错误！", b.Body);
        }

        [Theory]
        [InlineData("help_tour", "/help/tour.aspx")]
        [InlineData("help_faqs", "/help/faqs.aspx")]
        [InlineData("help_tuan", "/help/1tuan.aspx?type=1tuan")]
        [InlineData("help_api", "/help/api.aspx")]
        [InlineData("about_us", "/about/us.aspx")]
        public void HelpPagesShowTheirText(string page, string url)
        {
            // Page rows are keyed by these fixed ids, so the old row goes first and the page then
            // holds this test's text.
            site.Sql("delete from Page where Id=@p0", page);
            site.Sql("insert into Page (Id,Value) values (@p0,@p1)", page, "<p>" + tag + "</p>");
            Assert.Contains("<div class=\"content\"><p>" + tag + "</p></div>", new Browser(site).Get(url));
        }

        [Fact]
        public void LinkPageShowsLogosAndTitles()
        {
            // A link with a logo is shown as an image with the title as alt text.
            site.Sql("insert into Friendlink (Title,url,Logo) values (@p0,'http://a.example',@p1)", tag + "logo", "/upfile/" + tag + ".png");
            // An empty Logo makes the link show as a text item instead.
            site.Sql("insert into Friendlink (Title,url,Logo) values (@p0,'http://b.example','')", tag + "text");
            string body = new Browser(site).Get("/help/link.aspx");
            Assert.Contains("<img src=\"/upfile/" + tag + ".png\" alt=\"" + tag + "logo\" />", body);
            Assert.Contains("<li><a href='http://b.example' target=\"_blank\">" + tag + "text</a></li>", body);
        }

        [Fact]
        public void WidgetShowsTheChosenCitysDeal()
        {
            int city = site.City(tag), other = site.City(tag + "b");
            Deal(tag + "here", city, "normal", -1, 1);
            Deal(tag + "there", other, "normal", -1, 1);
            site.Sql("update Team set Sort_order=999 where Title like @p0", tag + "%"); // before the deals of all cities
            Browser b = new Browser(site);
            b.Get("/help/pendant.aspx?cityid=" + city + "&stype=2&bg=3&width=300&height=400");
            // The preview's URL appears in the page with its ampersand encoded twice.
            Assert.Contains("/help/pendantShow.aspx?cityid=" + city + "&amp;amp;stype=2", b.Body);
            b.Get("/help/pendantShow.aspx?cityid=" + city + "&stype=2&bg=3&width=300&height=400");
            // bg=3 gives a black background.
            Assert.Contains("background:#000000", b.Body);
            Assert.Contains(tag + "here</a> 团购价 88", b.Body);
            // Without cityid in the query, the posted switchcity value chooses the city.
            b.Post("/help/pendantShow.aspx?stype=2&bg=3&width=300&height=400", "switchcity", other.ToString());
            Assert.Contains(tag + "there</a>", b.Body);
        }

        [Fact]
        public void FeedAndApiListTheCitysDeals()
        {
            int city = site.City(tag);
            int partner = site.Insert("insert into Partner (Title,Phone) values (@p0,'021-9')", tag + "shop");
            int deal = Deal(tag + "deal", city, "normal", -1, 1, partner);
            // A deal that has ended stays out of both the feed and the API.
            Deal(tag + "past", city, "normal", -5, -3);
            Browser b = new Browser(site);
            b.Get("/feed.aspx?ename=" + tag);
            Assert.Contains("<item><title><![CDATA[" + tag + "deal]]></title>", b.Body);
            Assert.Contains("<city>" + tag + "</city>", b.Body);
            Assert.DoesNotContain(tag + "past", b.Body);
            // The API finds the city by the same ename the feed uses.
            b.Get("/API.aspx?key=deals&city=" + tag);
            Assert.Matches("<id>" + deal + "</id>\\s*<title><!\\[CDATA\\[" + tag + "deal]]></title>", b.Body);
            Assert.Contains("<rebate>4.4</rebate>", b.Body);
            Assert.Contains("<partner><![CDATA[" + tag + "shop]]></partner>", b.Body);
            Assert.DoesNotContain(tag + "past", b.Body);
        }

        [Fact]
        public void SubscribeAddsAMailerUnsubscribeDeletesItAndSmsDialogNamesTheCity()
        {
            site.City(tag);
            Browser b = new Browser(site);
            // The bare tag has no '@' and is refused as an address.
            Assert.Contains("请输入正确的Email地址", b.Post("/subscribe.aspx", "email", tag));
            b.Post("/subscribe.aspx", "email", tag + "@example.com");
            Assert.Contains("订阅成功", b.Body);
            Assert.Equal(tag + "@example.com", site.Sql("select Email from Mailer where Email=@p0", tag + "@example.com"));
            // Setting the secret to the tag gives the test a known unsubscribe code.
            site.Sql("update Mailer set Secret=@p0 where Email=@p1", tag, tag + "@example.com");
            b.Get("/unsubscribe.aspx?code=" + tag);
            Assert.Equal("/index.aspx", b.Url);
            Assert.Contains("退订成功", b.Body);
            // Unsubscribing deletes the row.
            Assert.Equal(0, site.Sql("select count(*) from Mailer where Secret=@p0", tag));
        }

        [Fact]
        public void SmsSubscribersFromTheDialogGetTheDealNotice()
        {
            int city = site.City(tag);
            string[] mobiles = { "13811110001", "13811110002" };
            // The SMS dialog and link depend on Smssubscribe, and the sms credentials set here
            // appear in the sent message.
            using (site.Settings("Smssubscribe", 1, "smsuser", "corp", "smspass", "pw"))
            {
                Browser b = new Browser(site);
                b.Get("/city.aspx?ename=" + tag);
                Assert.Contains("<a class=\"ajaxlink\" href=\"/ajax/system.aspx?action=smssub\">短信订阅</a>", b.Get("/help/tour.aspx"));
                b.Get("/ajax/system.aspx?action=smssub");
                Assert.Contains("短信订阅 " + tag + " 每日团购", b.Body);
                // The dialog markup arrives with its quotes backslash-escaped.
                Assert.Contains("name=\\\"city_id\\\" value=\\\"" + city + "\\\"", b.Body);
                // Ten digits are refused as a mobile number.
                Assert.Contains("请输入正确的手机号码", b.Get("/ajax/system.aspx?action=smssubscribe&city_id=" + city + "&mobile=1381111000"));
                foreach (string m in mobiles) Assert.Contains("短信订阅成功", b.Get("/ajax/system.aspx?action=smssubscribe&city_id=" + city + "&mobile=" + m));
                int deal = site.Deal("City_id", city);
                // Only messages sent after this count belong to the notice below.
                int before = site.Sms().Count;
                Assert.Contains("noticenextsms(" + deal + ",2)", site.User("{team}").Get("/ajax/manage.aspx?action=noticesmssubscribe&id=" + deal + "&nid=0"));
                // One message goes to both subscribers: sms user, tab, the mobiles joined by
                // commas, tab, the text with the deal's Product.
                Assert.Equal("corp\t" + string.Join(",", mobiles) + "\t团购今日团购:" + site.Sql("select Product from Team where Id=@p0", deal), Assert.Single(site.Sms(before)));
            }
        }

        [Fact]
        public void LocaleSwitchTogglesTraditional()
        {
            Browser b = new Browser(site);
            using (site.Settings("Trsimple", 1))
            {
                Assert.Contains("<a href=\"/ajax/system.aspx?action=locale\">繁体</a>", b.Get("/help/faqs.aspx"));
                // Each call flips the locale, so the second call below switches back.
                b.Get("/ajax/system.aspx?action=locale");
                Assert.Contains("<script>totw=true;</script>", b.Get("/help/faqs.aspx"));
                Assert.Contains("<script src='/upfile/js/zhtotw.js'></script>", b.Body);
                Assert.Contains("<a href=\"/ajax/system.aspx?action=locale\">简体</a>", b.Body);
                Assert.Contains("cn2t.js", b.Get("/upfile/js/zhtotw.js"));
                Assert.Contains("HTMLConverter", b.Get("/upfile/js/cn2t.js"));
                b.Get("/ajax/system.aspx?action=locale");
                Assert.Contains("<script>totw=false;</script>", b.Get("/help/faqs.aspx"));
            }
        }

        [Fact]
        public void AskPageShowsAnswersAndTakesQuestionsFromUsers()
        {
            int deal = Deal(tag + "deal", 0, "normal", -1, 1);
            Browser b = site.User();
            int user = b.Id;
            site.Sql("insert into Ask (User_id,Team_id,City_id,Content,Comment,Create_time) values (@p0,@p1,0,@p2,@p3,@p4)", user, deal, tag + "q", tag + "a", DateTime.Now);
            Browser anonymous = new Browser(site);
            anonymous.Get("/team/ask.aspx?id=" + deal);
            // Anonymous visitors get the log-in box in place of the question form.
            Assert.Contains("<div id=\"PLogin\">", anonymous.Body);
            Assert.Contains(tag + "q</p><p class=\"reply\"><strong>回复：</strong>" + tag + "a", anonymous.Body);
            b.PostBack("/team/ask.aspx?id=" + deal, "team_id", deal.ToString(), "consult_content", "", "commit", "提交");
            Assert.Contains("问题不能为空", b.Body);
            // The question is stored HTML-escaped, as the count below checks.
            b.PostBack("/team/ask.aspx?id=" + deal, "team_id", deal.ToString(), "consult_content", "<b>" + tag + "</b>", "commit", "提交");
            // After a question is taken, the page redirects to the same deal with type=0.
            Assert.Equal("/team/ask.aspx?id=" + deal + "&type=0", b.Url);
            Assert.Contains("consult-add-succ", b.Body);
            Assert.Equal(1, site.Sql("select count(*) from Ask where Team_id=@p0 and User_id=@p1 and Content=@p2", deal, user, "&lt;b&gt;" + tag + "&lt;/b&gt;"));
        }

        [Fact]
        public void FeedbackFormsStoreSellerAndSuggestion()
        {
            Browser b = site.User();
            int user = b.Id;
            // An empty email keeps the visitor on the form with a prompt.
            b.PostBack("/feedback/seller.aspx", "feedbackfullname", tag, "feedbackemailaddress", "", "feedbacksuggest", "x", "feedbacksubmit", "提交");
            Assert.Equal("/feedback/seller.aspx", b.Url);
            Assert.Contains("请完成信息后再提交", b.Body);
            b.PostBack("/feedback/seller.aspx", "feedbackfullname", tag, "feedbackemailaddress", tag + "@example.com", "feedbacksuggest", tag + "seller", "feedbacksubmit", "提交");
            Assert.Equal("/feedback/success.aspx", b.Url);
            b.PostBack("/feedback/suggest.aspx", "feedbackfullname", tag, "feedbackemailaddress", tag + "@example.com", "feedbacksuggest", tag + "idea", "feedbacksubmit", "提交");
            Assert.Equal("/feedback/success.aspx", b.Url);
            Assert.Equal(1, site.Sql("select count(*) from Feedback where Category='seller' and User_id=@p0 and Content=@p1", user, tag + "seller"));
            Assert.Equal(1, site.Sql("select count(*) from Feedback where Category='suggest' and Content=@p0", tag + "idea"));
        }

        [Fact]
        public void ReviewWallShowsApprovedReviews()
        {
            int deal = Deal(tag + "deal", 0, "normal", -3, 1);
            Browser u = site.User();
            int user = u.Id;
            // State 1 reviews are shown and state 2 is not. The newer review must come first.
            site.Sql("insert into Userreview (user_id,team_id,comment,create_time,state) values (@p0,@p1,@p2,@p3,1)", user, deal, tag + "good", DateTime.Now.AddHours(-2));
            site.Sql("insert into Userreview (user_id,team_id,comment,create_time,state) values (@p0,@p1,@p2,@p3,1)", user, deal, tag + "fine", DateTime.Now.AddHours(-1));
            site.Sql("insert into Userreview (user_id,team_id,comment,create_time,state) values (@p0,@p1,@p2,@p3,2)", user, deal, tag + "removed", DateTime.Now);
            string body = new Browser(site).Get("/buy/list_comments.aspx?id=" + deal);
            Assert.Contains("买家点评：<a href=\"/team.aspx?id=" + deal + "\">" + tag + "deal</a>", body);
            Assert.True(body.IndexOf(tag + "fine") < body.IndexOf(tag + "good"));
            Assert.Contains(u.Name + " 评论了TA", body);
            Assert.DoesNotContain(tag + "removed", body);
        }
    }
}
