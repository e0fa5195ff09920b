using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in and the site with start.sh (as the README does) on free ports,
    /// serving a copy of Maticsoft.Web/web, once for all tests of the "Site" collection.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public const string DbUser = "sa", DbPassword = "Tuan.2026", DbName = "tuan";
        public readonly int Port = LocalHttpServer.FreePort(), DbPort = LocalHttpServer.FreePort();
        public readonly string SiteRoot;
        /// <summary>Alipay's gateway (appSettings AlipayGateway): it confirms the
        /// notification it sent (notify_verify of notify_id N1).</summary>
        public readonly LocalHttpServer Alipay = new LocalHttpServer((target, body) =>
            HttpUtility.ParseQueryString(target.Substring(target.IndexOf('?') + 1))["notify_id"] == "N1" ? "true" : "false");
        readonly string temp;
        readonly Process process;
        readonly StringBuilder log = new StringBuilder();

        public SiteFixture()
        {
            temp = Path.Combine(Path.GetTempPath(), "tuan-test-" + Guid.NewGuid().ToString("N"));
            SiteRoot = Path.Combine(temp, "web");
            Copy(Path.Combine(TestSettings.Root, "Maticsoft.Web", "web"), SiteRoot);
            // the copy's database.config names this run's stand-in, as the tracked one names start.sh's
            // default, so installing changes nothing and start.sh does not restart the site under the tests
            string config = Path.Combine(SiteRoot, "database.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", DbHost));
            int smsPort = LocalHttpServer.FreePort();
            string webConfig = Path.Combine(SiteRoot, "Web.config");
            File.WriteAllText(webConfig, File.ReadAllText(webConfig).Replace("127.0.0.1:14332", "127.0.0.1:" + smsPort)
                .Replace("<appSettings file=\"database.config\">", "<appSettings file=\"database.config\">\n    <add key=\"AlipayGateway\" value=\"" + Alipay.Url + "/gateway.do\" />"));
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(TestSettings.Root, "start.sh"), Port.ToString());
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = psi.RedirectStandardError = true;
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            psi.EnvironmentVariables["SITE_ROOT"] = SiteRoot;
            psi.EnvironmentVariables["DATA_DIR"] = Path.Combine(temp, "data");
            psi.EnvironmentVariables["DB_PORT"] = DbPort.ToString();
            psi.EnvironmentVariables["FCGI_PORT"] = LocalHttpServer.FreePort().ToString();
            psi.EnvironmentVariables["SMS_PORT"] = smsPort.ToString();
            psi.EnvironmentVariables["DB_PASSWORD"] = DbPassword;
            process = Process.Start(psi);
            process.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 600 && !Log.Contains("Site: http"); i++)
            {
                if (process.HasExited) break;
                Thread.Sleep(100);
            }
            if (!Log.Contains("Site: http")) { Dispose(); throw new Exception("start.sh failed:\n" + Log); }
        }

        /// <summary>What start.sh and the servers printed so far.</summary>
        public string Log { get { lock (log) return log.ToString(); } }

        public string DbHost { get { return "127.0.0.1," + DbPort; } }

        public string ConnectionString
        {
            get { return "server=" + DbHost + ";database=" + DbName + ";uid=" + DbUser + ";pwd=" + DbPassword; }
        }

        /// <summary>Installs once the way a new owner does: the first visit to / lands on the
        /// install page, whose form is posted with the stand-in's login. Later calls do nothing.</summary>
        public void EnsureInstalled()
        {
            lock (this)
            {
                if (Installed != null) return;
                Browser b = new Browser(this);
                b.PostBack("/", "host", DbHost, "user", DbUser, "pass", DbPassword, "name", DbName);
                Assert.True(File.Exists(InstallMark), "install failed: " + b.Url + "\n" + b.Body);
                Installed = b;
            }
        }

        /// <summary>The session that installed, as the install left it (do not browse with it).</summary>
        public Browser Installed { get; private set; }

        public string InstallMark { get { return Path.Combine(SiteRoot, "db", "install.ok"); } }

        /// <summary>Hides db/install.ok until disposed, so the install page takes input again.</summary>
        public IDisposable Uninstalled()
        {
            string hidden = InstallMark + ".hidden";
            if (File.Exists(InstallMark)) File.Move(InstallMark, hidden);
            return new Undo(() => { if (File.Exists(hidden)) File.Move(hidden, InstallMark); });
        }

        /// <summary>Runs a statement on the site's database with values as @p0, @p1...; returns the first value it selects.</summary>
        public object Sql(string sql, params object[] values)
        {
            using (SqlConnection c = new SqlConnection(ConnectionString))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Runs an insert as Sql does; returns the new row's key.</summary>
        public int Insert(string sql, params object[] values)
        {
            return Convert.ToInt32(Sql(sql + "; select @@IDENTITY", values));
        }

        public static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 9);
        }

        /// <summary>Signs the user up (password "pw" + name) from the page, in a new browser unless
        /// given; the sign-up logs the user in.</summary>
        public Browser SignUp(string name, string path = "/account/signup.aspx", Browser b = null, int city = 0)
        {
            b = b ?? new Browser(this);
            b.Name = name;
            b.PostBack(path, "email", name + "@example.com", "username", name, "password", "pw" + name,
                "passwordconfirm", "pw" + name, "mobile", "13900000000", "city", city.ToString(), "loginsubmit", "注册");
            b.Id = Convert.ToInt32(Sql("select Id from [User] where Username=@p0", name));
            return b;
        }

        public Browser LogIn(string name, string password, Browser b = null)
        {
            b = b ?? new Browser(this);
            b.PostBack("/account/login.aspx", "email", name, "password", password, "loginsubmit", "登录");
            return b;
        }

        /// <summary>A new user of the city, logged in; a manager with the given rights ({admin}{team}...)
        /// unless auth is null (the log-in then sets the admin cookie).</summary>
        public Browser User(string auth = null, int city = 0)
        {
            Browser b = SignUp(NewName("u"), city: city);
            if (auth == null) return b;
            Sql("update [User] set Manager='Y', Auth=@p1 where Username=@p0", b.Name, auth);
            return LogIn(b.Name, "pw" + b.Name, b);
        }

        /// <summary>A new city (category of zone city) of that name and ename, under the letter T.</summary>
        public int City(string ename)
        {
            return Insert("insert into Category (Zone,Name,Ename,Letter,Sort_order) values ('city',@p0,@p0,'T',0)", ename);
        }

        /// <summary>A new deal: columns of Team as name, value pairs over a normal coupon deal of city 0
        /// at 10 (market price 20) running from yesterday for five days, one buyer needed, no limits;
        /// Product is the title unless given.</summary>
        public int Deal(params object[] columns)
        {
            DateTime now = DateTime.Now;
            List<object> all = new List<object> { "User_id", 1, "Title", NewName("deal"), "Summary", "", "City_id", 0, "Group_id", 0, "Partner_id", 0,
                "Team_price", 10, "Market_price", 20, "Per_number", 0, "Min_number", 1, "Max_number", 0, "Now_number", 0, "Image", "", "Credit", 0,
                "Card", 0, "Bonus", 0, "Fare", 0, "Farefree", 0, "Delivery", "coupon", "Team_type", "normal", "Conduser", "N", "Buyonce", "N",
                "Bulletin", "", "Detail", "", "Notice", "", "Sort_order", 0, "Begin_time", now.AddDays(-1), "End_time", now.AddDays(5),
                "Expire_time", now.AddDays(30), "start_time", now.AddDays(-1) };
            all.AddRange(columns);
            Dictionary<string, object> team = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < all.Count; i += 2) team[(string)all[i]] = all[i + 1];
            if (!team.ContainsKey("Product")) team["Product"] = team["Title"];
            List<string> marks = new List<string>();
            foreach (string name in team.Keys) marks.Add("@p" + marks.Count);
            return Insert("insert into Team (" + string.Join(",", team.Keys) + ") values (" + string.Join(",", marks) + ")", new List<object>(team.Values).ToArray());
        }

        /// <summary>Sets columns of the settings row ([System] Id 1), as name, value pairs, until disposed:
        /// then they get back what they held.</summary>
        public IDisposable Settings(params object[] pairs)
        {
            object[] before = (object[])pairs.Clone();
            for (int i = 0; i + 1 < pairs.Length; i += 2) before[i + 1] = Sql("select " + pairs[i] + " from [System] where Id=1");
            SetSettings(pairs);
            return new Undo(() => SetSettings(before));
        }

        void SetSettings(object[] pairs)
        {
            List<string> set = new List<string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) set.Add(pairs[i] + "=@p" + set.Count);
            List<object> values = new List<object>();
            for (int i = 1; i < pairs.Length; i += 2) values.Add(pairs[i]);
            Sql("update [System] set " + string.Join(",", set) + " where Id=1", values.ToArray());
        }

        /// <summary>Points the site's mail settings at the receiver until disposed.</summary>
        public IDisposable MailTo(SmtpReceiver smtp)
        {
            return Settings("mailhost", "127.0.0.1", "mailport", smtp.Port.ToString(), "mailuser", "u", "mailpass", "p", "mailfrom", "site@example.com", "mailinterval", 0);
        }

        /// <summary>Sets elements of /root/system in config/data.config (name, value pairs) until disposed:
        /// then the file is put back as it was.</summary>
        public IDisposable DataConfig(params string[] pairs)
        {
            string path = Path.Combine(SiteRoot, "config", "data.config"), before = File.ReadAllText(path);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(before);
            XmlNode system = doc.SelectSingleNode("/root/system");
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                (system.SelectSingleNode(pairs[i]) ?? system.AppendChild(doc.CreateElement(pairs[i]))).InnerText = pairs[i + 1];
            doc.Save(path);
            return new Undo(() => File.WriteAllText(path, before));
        }

        /// <summary>The messages the SMS stand-in (run by start.sh) was sent, after the first skip ones:
        /// a line "CorpID&lt;TAB&gt;Mobile&lt;TAB&gt;Content" each, as it logs them in DATA_DIR/sms.log.</summary>
        public List<string> Sms(int skip = 0)
        {
            string path = Path.Combine(temp, "data", "sms.log");
            List<string> sent = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            return sent.GetRange(skip, sent.Count - skip).ConvertAll(l => l.Substring(l.IndexOf('\t') + 1));
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                if (!process.WaitForExit(20000)) process.Kill();
            }
            try { Directory.Delete(temp, true); } catch (IOException) { }
        }

        sealed class Undo : IDisposable
        {
            readonly Action undo;
            public Undo(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                if (Path.GetFileName(f) != "install.ok") File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>A browser session on the site: GET, POST, postback of a page's form, cookies.</summary>
    public class Browser
    {
        readonly SiteFixture site;
        public readonly CookieContainer Cookies = new CookieContainer();
        public string Body { get; private set; }
        public HttpStatusCode Status { get; private set; }
        /// <summary>The path and query of the last response, after redirects.</summary>
        public string Url { get; private set; }
        /// <summary>Where the last response redirects (read when Follow is false).</summary>
        public string Location { get; private set; }
        /// <summary>The user signed up in this session.</summary>
        public string Name;
        public int Id;
        /// <summary>The page (path) sent as the Referer of the next requests, when set.</summary>
        public string Referer;
        public bool Follow = true;

        public Browser(SiteFixture site) { this.site = site; }

        public string Get(string path)
        {
            return Send(path, null, null);
        }

        /// <summary>POSTs name/value pairs as a form.</summary>
        public string Post(string path, params string[] fields)
        {
            return Send(path, Encoding.UTF8.GetBytes(Query(fields)), "application/x-www-form-urlencoded");
        }

        public static string Query(params string[] fields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
                sb.Append(sb.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1] ?? ""));
            return sb.ToString();
        }

        /// <summary>GETs the page, then posts its form back with its hidden fields (__VIEWSTATE,
        /// __EVENTVALIDATION...) and the given name/value pairs.</summary>
        public string PostBack(string path, params string[] fields)
        {
            Get(path);
            return Post(Url, Hidden(fields));
        }

        /// <summary>The hidden fields of the page last fetched, with the given name/value pairs put in.</summary>
        public string[] Hidden(params string[] fields)
        {
            List<string> all = new List<string>(), given = new List<string>();
            for (int i = 0; i < fields.Length; i += 2) given.Add(fields[i]);
            foreach (Match m in Regex.Matches(Body, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
                if (!given.Contains(m.Groups[1].Value))
                    all.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            all.AddRange(fields);
            return all.ToArray();
        }

        /// <summary>Submits the page's form as a browser does (hidden and text fields, checked boxes,
        /// selected options, textareas) with the given fields changed; returns the page it ends on.</summary>
        public string Submit(string path, params string[] changes)
        {
            Get(path);
            return Post(Url, Form(Body, changes));
        }

        /// <summary>The fields a browser posts for the form in the html, with the given ones changed.</summary>
        public static string[] Form(string html, params string[] changes)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input([^>]*)>|<textarea[^>]*name=[\"']([^\"']+)[\"'][^>]*>(.*?)</textarea>|<select[^>]*name=[\"']([^\"']+)[\"'][^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                if (m.Groups[2].Success) { form[m.Groups[2].Value] = WebUtility.HtmlDecode(m.Groups[3].Value); continue; }
                if (m.Groups[4].Success)
                {
                    Match o = Regex.Match(m.Groups[5].Value, "<option[^>]*selected[^>]*value=[\"']([^\"']*)|<option[^>]*value=[\"']([^\"']*)[\"'][^>]*selected");
                    if (!o.Success) o = Regex.Match(m.Groups[5].Value, "<option[^>]*value=[\"']([^\"']*)");
                    form[m.Groups[4].Value] = WebUtility.HtmlDecode(o.Groups[1].Value + o.Groups[2].Value);
                    continue;
                }
                string tag = m.Groups[1].Value, type = Attr(tag, "type") ?? "text", name = Attr(tag, "name");
                if (name == null || type == "submit" || type == "file" || (type == "radio" || type == "checkbox") && !tag.Contains("checked")) continue;
                form[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            for (int i = 0; i + 1 < changes.Length; i += 2) form[changes[i]] = changes[i + 1];
            List<string> fields = new List<string>();
            foreach (KeyValuePair<string, string> f in form) { fields.Add(f.Key); fields.Add(f.Value); }
            return fields.ToArray();
        }

        static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\b" + name + "=[\"']([^\"']*)[\"']");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>POSTs name/value pairs and one file as multipart/form-data.</summary>
        public string Multipart(string path, string fileField, string fileName, byte[] file, params string[] fields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
                sb.Append("--xb\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + fields[i + 1] + "\r\n");
            sb.Append("--xb\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            MemoryStream body = new MemoryStream();
            byte[] head = Encoding.UTF8.GetBytes(sb.ToString()), tail = Encoding.ASCII.GetBytes("\r\n--xb--\r\n");
            body.Write(head, 0, head.Length);
            body.Write(file, 0, file.Length);
            body.Write(tail, 0, tail.Length);
            return Send(path, body.ToArray(), "multipart/form-data; boundary=xb");
        }

        /// <summary>Buys the deal through /team/buy.aspx with the given fields (delivery details...);
        /// returns the order /order/check.aspx shows.</summary>
        public int Buy(int deal, int quantity, params string[] fields)
        {
            List<string> form = new List<string> { "quantity", quantity.ToString(), "btnBuy", "确认无误，购买" };
            form.AddRange(fields);
            PostBack("/team/buy.aspx?id=" + deal, form.ToArray());
            Assert.StartsWith("/order/check.aspx?id=", Url);
            return int.Parse(Url.Substring(Url.IndexOf('=') + 1));
        }

        /// <summary>Confirms the order (the balance pays when it covers it) and presses the balance button on the pay page.</summary>
        public void PayFromBalance(int order)
        {
            PostBack("/order/check.aspx?id=" + order, "btnPay", "确认订单，付款");
            Assert.Equal("/order/pay.aspx?orderid=" + order + "&pd_FrpId=", Url);
            Post(Url, "pay", "使用账户余额支付");
        }

        string Send(string path, byte[] form, string type)
        {
            string root = "http://127.0.0.1:" + site.Port;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(root + path);
            req.CookieContainer = Cookies;
            req.Timeout = 120000;
            req.AllowAutoRedirect = Follow;
            if (Referer != null) req.Referer = root + Referer;
            if (form != null)
            {
                req.Method = "POST";
                req.ContentType = type;
                using (Stream s = req.GetRequestStream()) s.Write(form, 0, form.Length);
            }
            HttpWebResponse res;
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                Status = res.StatusCode;
                Url = res.ResponseUri.PathAndQuery;
                Location = res.Headers["Location"];
                Body = r.ReadToEnd();
            }
            return Body;
        }
    }
}
