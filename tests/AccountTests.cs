using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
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

        static string NewName() { return "j" + Guid.NewGuid().ToString("N").Substring(0, 9); }

        Browser SignUp(string name, string path = "/account/signup.aspx")
        {
            Browser b = new Browser(site);
            b.PostBack(path, "email", name + "@example.com", "username", name, "password", "pw" + name,
                "passwordconfirm", "pw" + name, "mobile", "13800000000", "city", "0", "loginsubmit", "注册");
            return b;
        }

        Browser LogIn(string name, string password, Browser b = null)
        {
            b = b ?? new Browser(site);
            b.PostBack("/account/login.aspx", "email", name, "password", password, "loginsubmit", "登录");
            return b;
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

        int Id(string name) { return Convert.ToInt32(Sql("select Id from [User] where Username=@p0", name)); }

        [Fact]
        public void SignUpLogsInAndOnlyTheFirstUserIsManager()
        {
            int before = Convert.ToInt32(Sql("select count(*) from [User]"));
            string a = NewName(), b = NewName();
            Browser ba = SignUp(a);
            Assert.Equal("/index.aspx", ba.Url);
            ba.Get("/account/settings.aspx");
            Assert.Contains("value=\"" + a + "@example.com\"", ba.Body);
            SignUp(b);
            Assert.Equal(before == 0, Convert.ToString(Sql("select Manager from [User] where Username=@p0", a)) == "Y");
            Assert.NotEqual("Y", Convert.ToString(Sql("select Manager from [User] where Username=@p0", b)));
        }

        [Theory]
        [InlineData(true, "", "已有该账户")]
        [InlineData(false, "", "您输入的用户名不符合规范！")]
        [InlineData(false, "ab", "用户名长度为4-16个字符")]
        public void SignUpRefusesMistakes(bool twice, string name, string message)
        {
            if (twice) { name = NewName(); SignUp(name); }
            Browser b = SignUp(name);
            Assert.Equal("/account/signup.aspx", b.Url);
            Assert.Contains(message, b.Body);
        }

        [Fact]
        public void SignUpWithEmailVerifyMailsTheLinkThatActivates()
        {
            using (Mail mail = new Mail(this))
            {
                Sql("update [System] set Emailverify=1 where Id=1");
                try
                {
                    string n = NewName();
                    Browser b = SignUp(n);
                    Assert.Equal("/account/signuped.aspx", b.Url);
                    Assert.Contains(n + "@example.com", b.Body);
                    Assert.Contains("尚未激活", LogIn(n, "pw" + n).Body);
                    string link = Regex.Match(mail.To(n + "@example.com"), "/account/login.aspx\\?code=\\w+").Value;
                    Assert.Contains("Email验证成功", b.Get(link));
                    Assert.Equal("/Index.aspx", LogIn(n, "pw" + n).Url);
                }
                finally { Sql("update [System] set Emailverify=0 where Id=1"); }
            }
        }

        [Fact]
        public void LogInChecksPasswordGoesToReferSetsAdminForManagerAndLogsOut()
        {
            string n = NewName();
            SignUp(n);
            Browser b = LogIn(n, "wrong");
            Assert.Equal("/account/login.aspx", b.Url);
            Assert.Contains("用户名或密码错误！", b.Body);

            // a deal admin page sends a visitor to log in and back (refer cookie); it needs the admin cookie and {team}
            Sql("update [User] set Manager='Y', Auth='{team}' where Username=@p0", n);
            b = new Browser(site);
            b.Get("/WebPage/Project_DangqianXiangmu.aspx");
            Assert.Equal("/account/login.aspx", b.Url);
            LogIn(n + "@example.com", "pw" + n, b);
            Assert.Equal("/WebPage/Project_DangqianXiangmu.aspx", b.Url);

            b.Get("/account/logout.aspx");
            Assert.Contains("退出管理成功", b.Body);
            b.Get("/account/settings.aspx");
            Assert.Equal("/account/login.aspx", b.Url.ToLowerInvariant());
        }

        [Fact]
        public void SohuPassportWithTheSettingsKeyLogsInANewUser()
        {
            Sql("update [System] set enablesohulogin=1, sohuloginkey='sohukey' where Id=1");
            try
            {
                string passport = NewName() + "@sohu.example";
                long time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Func<string, Browser> visit = key =>
                {
                    string text = passport + "|nick|" + DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "|" + key;
                    string sign = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
                    Browser b = new Browser(site);
                    b.Get("/account/signuped.aspx?passport=" + Uri.EscapeDataString(passport) + "&nick=nick&time=" + time + "&sign=" + sign);
                    return b;
                };
                Assert.DoesNotContain("<span>" + passport + "</span>", visit("otherkey").Body);
                Assert.Contains("<span>" + passport + "</span>", visit("sohukey").Body);
                Assert.Equal(passport, Sql("select Email from [User] where Username=@p0", passport));
            }
            finally { Sql("update [System] set enablesohulogin=0 where Id=1"); }
        }

        [Fact]
        public void ResetGivesANewPasswordThatLogsIn()
        {
            string n = NewName();
            SignUp(n);
            Sql("update [User] set Secret=@p0 where Username=@p1", "code" + n, n);
            Browser b = new Browser(site);
            b.Get("/account/reset.aspx?code=code" + n);
            string password = Regex.Match(b.Body, "新密码为(\\d{8})").Groups[1].Value;
            Assert.Equal("/index.aspx", b.Url);
            Assert.Equal("/Index.aspx", LogIn(n, password).Url);
            Assert.Equal("/account/login.aspx", LogIn(n, "pw" + n).Url);
        }

        [Fact]
        public void SettingsSavesTheProfileAndANewPassword()
        {
            string n = NewName();
            Browser b = SignUp(n);
            b.Get("/account/settings.aspx");
            PostMultipart(b, "emails", n + "@example.com", "username", n, "password", "new" + n, "passwordconfirm", "new" + n,
                "realname", "R" + n, "gender", "F", "mobile", "139", "qq", "", "city", "0", "address", "", "zipcode", "", "submit", "保存");
            Assert.Contains("修改成功！", b.Body);
            Assert.Contains("value=\"R" + n + "\"", b.Body);
            Assert.Equal("/account/login.aspx", LogIn(n, "pw" + n).Url);
            Assert.Equal("/Index.aspx", LogIn(n, "new" + n).Url);
        }

        [Fact]
        public void InviteMailsTheLinkAndTheFriendShowsAsPending()
        {
            string a = NewName(), f = NewName();
            Browser b = SignUp(a);
            b.Get("/account/invite.aspx");
            Assert.Contains("?r=" + Id(a), b.Body);
            string link;
            using (Mail mail = new Mail(this))
            {
                b.Post("/account/invite.aspx", "recipients", f + "@example.com", "invitation_content", "hello");
                Assert.Contains("邮件发送成功！", b.Body);
                link = Regex.Match(mail.To(f + "@example.com"), "/account/signup.aspx\\?r=\\d+").Value;
            }
            SignUp(f, link);
            Assert.Contains("<td>" + f + "</td>", b.Get("/account/referpending.aspx"));
            Assert.DoesNotContain("<td>" + f + "</td>", b.Get("/account/referdone.aspx"));
        }

        /// <summary>Posts the page's form as a browser does for enctype multipart/form-data (an empty
        /// file field included), with the page's hidden fields.</summary>
        void PostMultipart(Browser b, params string[] fields)
        {
            string boundary = "----account" + Guid.NewGuid().ToString("N");
            StringBuilder sb = new StringBuilder();
            List<string> all = new List<string>();
            foreach (Match m in Regex.Matches(b.Body, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
                all.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            all.AddRange(fields);
            for (int i = 0; i + 1 < all.Count; i += 2)
                sb.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + all[i] + "\"\r\n\r\n" + all[i + 1] + "\r\n");
            sb.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"upload_image\"; filename=\"\"\r\nContent-Type: application/octet-stream\r\n\r\n\r\n--" + boundary + "--\r\n");
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + site.Port + b.Url);
            req.Method = "POST";
            req.CookieContainer = b.Cookies;
            req.AllowAutoRedirect = false;
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                b.Get(new Uri(new Uri("http://127.0.0.1:" + site.Port + b.Url), res.Headers["Location"]).PathAndQuery);
        }

        /// <summary>An SMTP server on 127.0.0.1 that keeps each mail's decoded body by recipient,
        /// named in the site's mail settings while it lives.</summary>
        sealed class Mail : IDisposable
        {
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            readonly Dictionary<string, string> mails = new Dictionary<string, string>();
            readonly AccountTests owner;

            public Mail(AccountTests owner)
            {
                this.owner = owner;
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
                owner.Sql("update [System] set mailhost='127.0.0.1', mailport=@p0, mailuser='user', mailpass='pass', mailfrom='site@example.com' where Id=1",
                    ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            }

            public string To(string address)
            {
                lock (mails) return mails.ContainsKey(address) ? mails[address] : "";
            }

            void Serve()
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            StreamReader r = new StreamReader(client.GetStream());
                            StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                            w.WriteLine("220 test");
                            string line, to = null;
                            bool data = false;
                            StringBuilder body = null;
                            while ((line = r.ReadLine()) != null)
                            {
                                if (data && line != ".")
                                {
                                    if (body != null) body.Append(line); else if (line == "") body = new StringBuilder();
                                    continue;
                                }
                                if (data)
                                {
                                    lock (mails) mails[to] = Encoding.UTF8.GetString(Convert.FromBase64String(body.ToString()));
                                    data = false;
                                    body = null;
                                }
                                else if (line.StartsWith("RCPT TO:")) to = line.Substring(8).Trim('<', '>', ' ');
                                else if (line == "DATA") { data = true; w.WriteLine("354 go on"); continue; }
                                else if (line == "QUIT") { w.WriteLine("221 bye"); break; }
                                w.WriteLine("250 ok");
                            }
                        }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }

            public void Dispose()
            {
                listener.Stop();
                owner.Sql("update [System] set mailhost='127.0.0.1', mailport='25', mailuser='', mailpass='', mailfrom='' where Id=1");
            }
        }
    }
}
