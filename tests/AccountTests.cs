using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>User accounts on the running site: sign-up, log-in and out, Sohu passport,
    /// password reset, profile, invitations.</summary>
    [Collection("Site")]
    public class AccountTests
    {
        readonly SiteFixture site;
        public AccountTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName() { return SiteFixture.NewName("j"); }

        [Fact]
        public void SignUpLogsInAndOnlyTheFirstUserIsManager()
        {
            // The first user becomes manager only if the table was empty. The site is shared by
            // the tests, so the expected flag depends on this count.
            int before = Convert.ToInt32(site.Sql("select count(*) from [User]"));
            string a = NewName(), b = NewName();
            Browser ba = site.SignUp(a);
            Assert.Equal("/index.aspx", ba.Url);
            ba.Get("/account/settings.aspx");
            Assert.Contains("value=\"" + a + "@example.com\"", ba.Body);
            site.SignUp(b);
            Assert.Equal(before == 0, Convert.ToString(site.Sql("select Manager from [User] where Username=@p0", a)) == "Y");
            Assert.NotEqual("Y", Convert.ToString(site.Sql("select Manager from [User] where Username=@p0", b)));
        }

        [Theory]
        [InlineData(true, "", "已有该账户")]
        [InlineData(false, "", "您输入的用户名不符合规范！")]
        [InlineData(false, "ab", "用户名长度为4-16个字符")]
        public void SignUpRefusesMistakes(bool twice, string name, string message)
        {
            // The name is signed up once before the tested sign-up, so the tested one hits the
            // duplicate message. The empty InlineData name is replaced in this case.
            if (twice) { name = NewName(); site.SignUp(name); }
            Browser b = site.SignUp(name);
            Assert.Equal("/account/signup.aspx", b.Url);
            Assert.Contains(message, b.Body);
        }

        [Fact]
        public void SignUpWithEmailVerifyMailsTheLinkThatActivates()
        {
            using (SmtpReceiver mail = new SmtpReceiver())
            using (site.MailTo(mail))
            using (site.Settings("Emailverify", 1))
            {
                string n = NewName();
                Browser b = site.SignUp(n);
                Assert.Equal("/account/signuped.aspx", b.Url);
                Assert.Contains(n + "@example.com", b.Body);
                // Before the mailed link is followed, logging in must report the account as not
                // activated.
                Assert.Contains("尚未激活", site.LogIn(n, "pw" + n).Body);
                string link = Regex.Match(mail.To(n + "@example.com"), "/account/login.aspx\\?code=\\w+").Value;
                Assert.Contains("Email验证成功", b.Get(link));
                // The site sends a logged-in user to "/Index.aspx" but a new sign-up to
                // "/index.aspx"; Url compares case exactly.
                Assert.Equal("/Index.aspx", site.LogIn(n, "pw" + n).Url);
            }
        }

        [Fact]
        public void LogInChecksPasswordGoesToReferSetsAdminForManagerAndLogsOut()
        {
            string n = NewName();
            site.SignUp(n);
            Browser b = site.LogIn(n, "wrong");
            Assert.Equal("/account/login.aspx", b.Url);
            Assert.Contains("用户名或密码错误！", b.Body);

            // a deal admin page sends a visitor to log in and back (refer cookie); it needs the admin cookie and {team}
            site.Sql("update [User] set Manager='Y', Auth='{team}' where Username=@p0", n);
            b = new Browser(site);
            b.Get("/WebPage/Project_DangqianXiangmu.aspx");
            Assert.Equal("/account/login.aspx", b.Url);
            site.LogIn(n + "@example.com", "pw" + n, b);
            Assert.Equal("/WebPage/Project_DangqianXiangmu.aspx", b.Url);

            b.Get("/account/logout.aspx");
            Assert.Contains("退出管理成功", b.Body);
            b.Get("/account/settings.aspx");
            // This redirect's casing is not asserted, so it is lowered before comparing.
            Assert.Equal("/account/login.aspx", b.Url.ToLowerInvariant());
        }

        [Fact]
        public void SohuPassportWithTheSettingsKeyLogsInANewUser()
        {
            using (site.Settings("enablesohulogin", 1, "sohuloginkey", "sohukey"))
            {
                string passport = NewName() + "@sohu.example";
                long time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Func<string, Browser> visit = key =>
                {
                    // The signature is the MD5 of passport|nick|time|key. The time goes in as
                    // local "yyyy-MM-dd HH:mm:ss", while the query carries Unix seconds.
                    string text = passport + "|nick|" + DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "|" + key;
                    Browser b = new Browser(site);
                    b.Get("/account/signuped.aspx?passport=" + Uri.EscapeDataString(passport) + "&nick=nick&time=" + time + "&sign=" + PaymentTests.Md5(text));
                    return b;
                };
                // A sign made with a key other than the settings key must not log the passport in.
                Assert.DoesNotContain("<span>" + passport + "</span>", visit("otherkey").Body);
                Assert.Contains("<span>" + passport + "</span>", visit("sohukey").Body);
                Assert.Equal(passport, site.Sql("select Email from [User] where Username=@p0", passport));
            }
        }

        [Fact]
        public void ResetGivesANewPasswordThatLogsIn()
        {
            string n = NewName();
            site.SignUp(n);
            // The reset code is written straight into Secret, so no reset mail is needed.
            site.Sql("update [User] set Secret=@p0 where Username=@p1", "code" + n, n);
            Browser b = new Browser(site);
            b.Get("/account/reset.aspx?code=code" + n);
            string password = Regex.Match(b.Body, "新密码为(\\d{8})").Groups[1].Value;
            Assert.Equal("/index.aspx", b.Url);
            Assert.Equal("/Index.aspx", site.LogIn(n, password).Url);
            // After the reset the old password must no longer log in.
            Assert.Equal("/account/login.aspx", site.LogIn(n, "pw" + n).Url);
        }

        [Fact]
        public void SettingsSavesTheProfileAndANewPassword()
        {
            string n = NewName();
            Browser b = site.SignUp(n);
            b.Get("/account/settings.aspx");
            b.Multipart(b.Url, "upload_image", "", new byte[0], b.Hidden("emails", n + "@example.com", "username", n, "password", "new" + n, "passwordconfirm", "new" + n,
                "realname", "R" + n, "gender", "F", "mobile", "139", "qq", "", "city", "0", "address", "", "zipcode", "", "submit", "保存"));
            Assert.Contains("修改成功！", b.Body);
            Assert.Contains("value=\"R" + n + "\"", b.Body);
            Assert.Equal("/account/login.aspx", site.LogIn(n, "pw" + n).Url);
            Assert.Equal("/Index.aspx", site.LogIn(n, "new" + n).Url);
        }

        [Fact]
        public void InviteMailsTheLinkAndTheFriendShowsAsPending()
        {
            string a = NewName(), f = NewName();
            Browser b = site.SignUp(a);
            b.Get("/account/invite.aspx");
            // The invitation link carries the inviter's user id as r.
            Assert.Contains("?r=" + b.Id, b.Body);
            string link;
            using (SmtpReceiver mail = new SmtpReceiver())
            using (site.MailTo(mail))
            {
                b.Post("/account/invite.aspx", "recipients", f + "@example.com", "invitation_content", "hello");
                Assert.Contains("邮件发送成功！", b.Body);
                link = Regex.Match(mail.To(f + "@example.com"), "/account/signup.aspx\\?r=\\d+").Value;
            }
            // Signing up through the link makes a the referrer of f. The referral shows as
            // pending, not done.
            site.SignUp(f, link);
            Assert.Contains("<td>" + f + "</td>", b.Get("/account/referpending.aspx"));
            Assert.DoesNotContain("<td>" + f + "</td>", b.Get("/account/referdone.aspx"));
        }
    }
}
