using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Starts the SQL Server stand-in and the site with start.sh (as the README does) on free ports,
    /// serving a copy of 006_Maticsoft/web, once for all tests of the "Site" collection.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public const string DbUser = "sa", DbPassword = "Tuan.2026", DbName = "tuan";
        public readonly int Port = FreePort(), DbPort = FreePort();
        public readonly string Root, SiteRoot;
        readonly string temp;
        readonly Process process;
        readonly StringBuilder log = new StringBuilder();

        public SiteFixture()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "tuan.sln"))) Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            temp = Path.Combine(Path.GetTempPath(), "tuan-test-" + Guid.NewGuid().ToString("N"));
            SiteRoot = Path.Combine(temp, "web");
            Copy(Path.Combine(Root, "006_Maticsoft", "web"), SiteRoot);
            // the copy's database.config names this run's stand-in, as the tracked one names start.sh's
            // default, so installing changes nothing and start.sh does not restart the site under the tests
            string config = Path.Combine(SiteRoot, "database.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1,14330", DbHost));
            int smsPort = FreePort();
            string webConfig = Path.Combine(SiteRoot, "Web.config");
            File.WriteAllText(webConfig, File.ReadAllText(webConfig).Replace("127.0.0.1:14332", "127.0.0.1:" + smsPort));
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(Root, "start.sh"), Port.ToString());
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = psi.RedirectStandardError = true;
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            psi.EnvironmentVariables["SITE_ROOT"] = SiteRoot;
            psi.EnvironmentVariables["DATA_DIR"] = Path.Combine(temp, "data");
            psi.EnvironmentVariables["DB_PORT"] = DbPort.ToString();
            psi.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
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
            return new Hidden(InstallMark);
        }

        class Hidden : IDisposable
        {
            readonly string path;
            public Hidden(string path) { this.path = path; if (File.Exists(path)) File.Move(path, path + ".hidden"); }
            public void Dispose() { if (File.Exists(path + ".hidden")) File.Move(path + ".hidden", path); }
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

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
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

        public Browser(SiteFixture site) { this.site = site; }

        public string Get(string path)
        {
            return Send(path, null);
        }

        /// <summary>POSTs name/value pairs as a form.</summary>
        public string Post(string path, params string[] fields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
                sb.Append(sb.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1] ?? ""));
            return Send(path, sb.ToString());
        }

        /// <summary>GETs the page, then posts its form back with its hidden fields (__VIEWSTATE,
        /// __EVENTVALIDATION...) and the given name/value pairs.</summary>
        public string PostBack(string path, params string[] fields)
        {
            Get(path);
            List<string> all = new List<string>();
            foreach (Match m in Regex.Matches(Body, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
            {
                all.Add(m.Groups[1].Value);
                all.Add(WebUtility.HtmlDecode(m.Groups[2].Value));
            }
            all.AddRange(fields);
            return Post(Url, all.ToArray());
        }

        string Send(string path, string form)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + site.Port + path);
            req.CookieContainer = Cookies;
            req.Timeout = 120000;
            if (form != null)
            {
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(form);
                using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse res;
            try { res = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { res = (HttpWebResponse)e.Response; }
            using (res)
            using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                Status = res.StatusCode;
                Url = res.ResponseUri.PathAndQuery;
                Body = r.ReadToEnd();
            }
            return Body;
        }
    }
}
