using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using LTP.Common;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using Maticsoft.Model;
using Utils;
using System.Xml;
using System.IO;

namespace tuanWeb
{

    /// <summary>
    /// Base page. Site settings, current user, city and team are loaded on first use and kept for
    /// this page instance. OnLoad adds a P3P header and the common head markup.
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        public const string admin = "admin";
        public const string help = "help";
        public const string market = "market";
        public const string order = "order";
        public const string PassWordKey = "PASSWORD_KEY_PLACEHOLDER";
        public const string team = "team";
        /// <summary>
        /// Rights are stored in Auth as "{name}" tokens. The braces stop "adm" from matching
        /// "{admin}". The super-admin cookie grants everything, but only when a user is logged in.
        /// </summary>
        public bool CheckUserAuth(string authval)
        {
            bool result = false;
            if (ASUser != null)
            {
                if (ASUser.Auth.IndexOf("{" + authval + "}") >= 0)
                {
                    result = true;
                }
                if (IsSupper)
                {
                    result = true;
                }
            }
            return result;
        }

        public void ClearCookie()
        {
            HttpCookie aCookie = new HttpCookie("Tuan");

            // An expiry in the past makes the browser drop the "Tuan" cookie with all its subkeys.
            aCookie.Expires = DateTime.Now.AddDays(-1);

            HttpContext.Current.Response.AppendCookie(aCookie);
        }


        public string Css()
        {
            // The test runs on the whole absolute URL in lower case, so "webpage" in the host or
            // the query also selects the manager stylesheet.
            if (Page.Request.Url.AbsoluteUri.ToLower().Contains("webpage"))
            {
                return WebRoot + "upfile/Manager/css/index.css";
            }

            if (ASSystem != null && ASSystem.skintheme != string.Empty)
            {
                return WebRoot + "upfile/theme/" + ASSystem.skintheme + "/css/index.css";
            }
            return WebRoot + "upfile/css/index.css";
        }

        /// <summary>
        /// Returns the value of strArgName in an "a=1&amp;b=2" string. The text is split at the
        /// first "=", and the last match wins: "a=1&amp;a=3" gives "3". With no match it returns
        /// "".
        /// </summary>
        private string GetArgs(string strArgName, string strUrl)
        {
            string result = "";
            string[] myArr = strUrl.Split('&');
            int intArrLen = myArr.Length;
            for (int i = 0; i < intArrLen; i++)
            {
                int n = myArr[i].ToString().IndexOf("=");
                if (n != -1)
                {
                    if (myArr[i].ToString().Substring(0, n) == strArgName)
                    {
                        result = myArr[i].ToString().Substring(n + 1);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 得到cookies的信息
        /// </summary>
        /// <param name="cookiename">cookies的键</param>
        /// <returns></returns>
        public string GetCookie(string cookiename)
        {
            // All values are subkeys of the single "Tuan" cookie, each DES-encrypted with the
            // login key. A missing subkey or a failed decrypt gives an empty string.
            HttpCookie aCookie = HttpContext.Current.Request.Cookies["Tuan"];
            string key = string.Empty;
            if (aCookie != null)
            {
                try
                {
                    key = aCookie.Values[cookiename].ToString();

                    string pass = DESEncrypt.Decrypt(key, Getkey());
                    key = DESEncrypt.Decrypt(key, Getkey());
                }
                catch
                {
                    key = string.Empty;
                }
            }
            return key;
        }

        /// <summary>
        /// The arguments go into the SQL text as given. GetCount("count(*)", "", "team") runs
        /// "select count(*) as num FROM [team]". No row or an empty num gives "0".
        /// </summary>
        public string GetCount(string strCount, string strWhere, string TableName)
        {
            string back = "0";
            StringBuilder sb = new StringBuilder();
            sb.Append("select " + strCount + " as num ");
            sb.Append(" FROM [" + TableName + "] ");
            // A strWhere of only spaces adds no where clause. strWhere must not be null.
            if (strWhere.Trim() != "")
            {
                sb.Append(" where " + strWhere);
            }
            DataSet ds = DbHelperSQL.Query(sb.ToString());
            if (ds.Tables.Count > 0)
            {

                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["num"] != null && ds.Tables[0].Rows[0]["num"].ToString() != "")
                    {
                        return ds.Tables[0].Rows[0]["num"].ToString();
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    return back;
                }
            }
            else
            {
                return back;
            }

        }

        /// <summary>
        /// value must not be null, because the length check is outside the try. The decrypted text
        /// must parse as an int, otherwise the result is empty.
        /// </summary>
        public string GetDecryptValue(string value)
        {

            if (value.Length == 0)
            {
                return string.Empty;
            }

            try
            {

                // The int round trip normalizes the text, e.g. "007" becomes "7".
                value = Convert.ToInt32(DESEncrypt.Decrypt(value, Getkey())).ToString();

            }
            catch
            {
                value = string.Empty;
            }
            return value;
        }

        public string Getfile()
        {
            if (File.Exists(Server.MapPath("~/loginkey.config")))
            {

                string key = "";

                try
                {

                    XmlDocument doc = new XmlDocument();
                    doc.Load(Server.MapPath("~/loginkey.config"));
                    XmlNode xmlnodestr = doc.SelectSingleNode("//appSettings/add[@key='login']");
                    if (xmlnodestr == null)
                    {

                        return key;
                    }


                    key = xmlnodestr.Attributes["value"].Value;

                    if (key.Length != 8)
                    {
                        key = Helper.GetRandomString(8);
                        xmlnodestr.Attributes["value"].Value = key;
                        doc.Save(Server.MapPath("~/loginkey.config"));
                    }
                }
                catch (Exception e)
                {
                    // The file is emptied first and then fully rewritten with just the new key.
                    File.Create(Server.MapPath("~/loginkey.config")).Close();

                    key = Helper.GetRandomString(8);
                    StreamWriter s = new StreamWriter(Server.MapPath("~/loginkey.config"), false, Encoding.UTF8);

                    try
                    {
                        s.Write("<?xml version='1.0'?>");
                        s.Write("<appSettings>");
                        s.Write("<add key='login' value='" + key + "' />");
                        s.Write("</appSettings>");
                        s.Close();
                    }
                    catch (Exception e1)
                    {

                    }
                }


                return key;

            }
            else
            {

                File.Create(Server.MapPath("~/loginkey.config")).Close();

                string key = Helper.GetRandomString(8);
                StreamWriter s = new StreamWriter(Server.MapPath("~/loginkey.config"), false, Encoding.UTF8);

                try
                {
                    s.Write("<?xml version='1.0'?>");
                    s.Write("<appSettings>");
                    s.Write("<add key='login' value='" + key + "' />");
                    s.Write("</appSettings>");
                    s.Close();
                }
                catch (Exception e1)
                {

                }


                return key;
            }

        }

        /// <summary>
        /// Static entry point for the key used by SetCookie and GetCookie.
        /// </summary>
        public static string Getkey()
        {
            BasePage bp = new BasePage();
            return bp.Getlogin();//加密密钥

        }

        public string Getlogin()
        {

            string cachkey = "login";
            // The key is cached for one day (absolute expiry). A changed file takes effect only
            // after the cache entry expires.
            object objModel = DataCache.GetCache(cachkey);


            if (objModel == null)
            {
                try
                {
                    objModel = Getfile();

                    if (objModel != null || objModel != "")
                    {
                        DataCache.SetCache(cachkey, objModel, DateTime.Now.AddDays(1), TimeSpan.Zero);
                    }

                }
                catch
                {

                }
            }
            return objModel.ToString();
        }

        /// <summary>
        /// Each character is cast to one byte, keeping only its low 8 bits, so the hash equals MD5
        /// over UTF-8 only for ASCII input. The output is 32 lower-case hex digits.
        /// </summary>
        private string getMd5Hash(string input)
        {
            // Create a new instance of the MD5CryptoServiceProvider object.
            System.Security.Cryptography.MD5CryptoServiceProvider md5Hasher = new System.Security.Cryptography.MD5CryptoServiceProvider();

            // Convert the input string to a byte array and compute the hash.
            char[] chars = input.ToCharArray();
            byte[] bytes = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                bytes[i] = (byte)chars[i];
            }
            byte[] data = md5Hasher.ComputeHash(bytes);

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
        /// <summary>
        /// Drops trailing zeros from a price: "12.50" gives "12.5", "12.00" gives "12", and "12.05"
        /// and "12.5" stay as they are. Null gives "".
        /// </summary>
        public string GetMoney(object price)
        {
            string backstr = string.Empty;
            if (price == null)
            {
                return backstr;
            }
            Regex r = new Regex(@"^(\d+)$|^(\d+.[1-9])0$|^(\d+).00$");
            Match m = r.Match(price.ToString());
            if (m.Success)
            {
                // Groups that did not take part in the match expand to nothing, so only the
                // matching alternative's text remains.
                return r.Replace(m.Value, "$1$2$3");
            }
            else
            {
                return price.ToString();
            }
        }

        /// <summary>
        /// Without ~/db/install.ok the browser goes to install.aspx relative to the current path.
        /// The redirect ends the request, so callers only ever see true.
        /// </summary>
        public bool GetRedirect()
        {
            if (!File.Exists(Server.MapPath("~/db/") + "install.ok"))
            {
                Response.Redirect("install.aspx");
                Response.End();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The "refer" cookie is read once and cleared. Without it the result is "~/Index.aspx".
        /// </summary>
        public string GetRefer()
        {
            string backurl = Utils.CookieHelper.GetCookieValue("refer");
            if (backurl == string.Empty)
            {
                backurl = "~/Index.aspx";
            }
            Utils.CookieHelper.ClearCookie("refer");
            return backurl;

        }

        /// <summary>
        /// After End_time: fail below Min_number, else successtimeover. Before it, with Min 10 and
        /// Max 100: 5 buyers give begin, 10 give successbuy, 100 give successnobuy. Max_number 0
        /// means no cap.
        /// </summary>
        protected TeamState GetState(Maticsoft.Model.Team t)
        {
            if (t.End_time < DateTime.Now)
            {
                if (t.Now_number < t.Min_number)
                {
                    return TeamState.fail;
                }
                else
                {
                    return TeamState.successtimeover;
                }
            }
            else if (DateTime.Now <= t.End_time)
            {
                if (t.Now_number >= t.Max_number && t.Max_number != 0 && t.Now_number != 0)
                {
                    return TeamState.successnobuy;
                }
                else if (t.Now_number < t.Min_number)
                {
                    if (t.Now_number >= t.Max_number && t.Max_number != 0 && t.Now_number != 0)
                    {
                        {
                            return TeamState.successnobuy;
                        }
                    }
                    else if (t.Now_number >= t.Min_number)
                    {
                        return TeamState.successbuy;
                    }
                    else
                    {
                        return TeamState.begin;
                    }
                }
                else if (t.Now_number < t.Min_number)
                {
                    return TeamState.begin;
                }
                else if (t.Max_number == 0 && t.Now_number == 0)
                {
                    return TeamState.begin;
                }
                else
                {
                    return TeamState.successbuy;
                }
            }

            return TeamState.none;
        }

        /// <summary>
        /// Same rules as the Team overload, read from a data row.
        /// </summary>
        protected TeamState GetState(DataRow team_row)
        {
            DataRowObject team = new DataRowObject(team_row);
            if (team.ToDateTime("End_time") < DateTime.Now)
            {
                if (team.ToInt("Now_number") < team.ToInt("Min_number"))
                {
                    return TeamState.fail;
                }
                else
                {
                    return TeamState.successtimeover;
                }
            }
            else if (DateTime.Now <= team.ToDateTime("End_time"))
            {
                if (team.ToInt("Now_number") >= team.ToInt("Max_number") && team.ToInt("Max_number") != 0 && team.ToInt("Now_number") != 0)
                {
                    return TeamState.successnobuy;
                }
                else if (team.ToInt("Now_number") < team.ToInt("Min_number"))
                {
                    if (team.ToInt("Now_number") >= team.ToInt("Max_number") && team.ToInt("Max_number") != 0 && team.ToInt("Now_number") != 0)
                    {
                        {
                            return TeamState.successnobuy;
                        }
                    }
                    else if (team.ToInt("Now_number") >= team.ToInt("Min_number"))
                    {
                        return TeamState.successbuy;
                    }
                    else
                    {
                        return TeamState.begin;
                    }
                }
                else if (team.ToInt("Now_number") < team.ToInt("Min_number"))
                {
                    return TeamState.begin;
                }
                else if (team.ToInt("Max_number") == 0 && team.ToInt("Now_number") == 0)
                {
                    return TeamState.begin;
                }
                else
                {
                    return TeamState.successbuy;
                }
            }

            return TeamState.none;
        }

        /// <summary>
        /// Labels for each state; a value outside the enum gives "".
        /// </summary>
        public string GetTeamStateName(TeamState state)
        {
            string stateText = string.Empty;
            switch (state)
            {
                case TeamState.none:
                    return "未开始";
                case TeamState.begin:
                    return "正在进行";
                case TeamState.successbuy:
                    return "成功可继续";
                case TeamState.successnobuy:
                    return "成功已卖光";
                case TeamState.successtimeover:
                    return "成功已过期";
                case TeamState.fail:
                    return "失败";
            }
            return stateText;
        }

        /// <summary>
        /// Chooses the image folder by the same rules as Css().
        /// </summary>
        public string ImagePath()
        {
            string backPath = WebRoot + "upfile/css/i/";
            if (Page.Request.Url.AbsoluteUri.ToLower().Contains("webpage"))
            {
                return WebRoot + "upfile/Manager/css/i/";
            }

            if (ASSystem != null && ASSystem.skintheme != string.Empty)
            {
                return WebRoot + "upfile/theme/" + ASSystem.skintheme + "/css/i/";
            }
            return WebRoot + "upfile/css/i/";
        }

        public void IncludeEditorJS()
        {
            if (Page.Header != null)
            {
                Page.Header.Controls.Add(new System.Web.UI.LiteralControl(
                      "<script src=\"" + WebRoot + "upfile/js/xheditor/xheditor-zh-cn.min.js\"></script>\r\n"));

            }
        }

        /// <summary>
        /// The role must appear as "{role}" in userrole.
        /// </summary>
        public bool IsInRole(string userrole, string role)
        {
            bool backbool = false;
            if (userrole != string.Empty && userrole.IndexOf("{" + role + "}") >= 0)
            {
                backbool = true;
            }
            return backbool;
        }

        /// <summary>
        /// True when value decrypts to an integer.
        /// </summary>
        public bool IsManagerByDecryptValue(string value)
        {
            value = GetDecryptValue(value);
            return value.Length > 0;

        }

        /// <summary>
        /// Sohu passport login, only when enabled in settings and nobody is logged in. The query
        /// must carry passport, time and sign. An unknown passport gets a new account. Returns true
        /// only after an auth cookie was set.
        /// </summary>
        public bool IsUse()
        {



            Maticsoft.Model.UserInfo model = new Maticsoft.Model.UserInfo();

            System.Collections.Specialized.NameValueCollection collection = new System.Collections.Specialized.NameValueCollection();
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();

            Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
            sysmodel = new Maticsoft.BLL.System().GetModel(1);
            if (sysmodel != null && sysmodel.Enablesohulogin == 1)
            {
                if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
                {
                    if (Request.QueryString["passport"] != null && Request.QueryString["time"] != null && Request.QueryString["sign"] != null)
                    {
                        // Parsed as GB2312 because the signature covers the decoded values,
                        // including a nick in Chinese.
                        collection = HttpUtility.ParseQueryString(Request.Url.Query, System.Text.Encoding.GetEncoding("gb2312"));

                        // TimeSpan.Days truncates toward zero, so up to 23h59m either side of now
                        // passes and a full day fails.
                        if (Math.Abs((Helper.GetWindowsTime(collection["time"]) - DateTime.Now).Days) < 1)
                        {
                            string sign = Utils.Helper.MD5(collection["passport"] + "|" + collection["nick"] + "|" + Helper.GetWindowsTime(collection["time"]).ToString("yyyy-MM-dd HH:mm:ss") + "|" + sysmodel.Sohuloginkey);

                            if (Request["sign"] == sign)
                            {

                                //验证通过

                                model = bll.GetUserOrEmail(Request["passport"]);

                                if (model != null)
                                {
                                    FormsAuthentication.SetAuthCookie(model.Username, false);

                                }
                                else
                                {

                                    model = new Maticsoft.Model.UserInfo();

                                    model.Username = collection["passport"];
                                    model.Email = collection["passport"];
                                    // The random part is not stored or shown, so the password
                                    // cannot be typed by anyone.
                                    model.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(Helper.GetRandomString(8) + BasePage.PassWordKey, "md5");
                                    model.Create_time = DateTime.Now;

                                    model.Enable = "Y";
                                    model.IP_Address = CookieHelper.GetCookieValue("gourl");
                                    model.Fromdomain = CookieHelper.GetCookieValue("fromdomain");
                                    bll.Add(model);
                                    FormsAuthentication.SetAuthCookie(model.Username, false);


                                }
                                return true;
                            }
                        }
                    }

                }
            }

            return false;

        }


        /// <summary>
        /// Sends anyone without a partnerid cookie to the partner login, ending the request.
        /// </summary>
        public void NeedPartner()
        {
            if (!IsPartner)
            {
                HttpContext.Current.Response.Redirect("~/biz/login.aspx");
                HttpContext.Current.Response.End();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The P3P compact policy lets Internet Explorer keep this site's cookies when its
            // pages are framed by another site.
            Response.AddHeader("P3P", "CP=CAO PSA OUR");
            PageInit();
        }

        /// <summary>
        /// Runs only for pages with a server-side head, and needs settings row 1, since ASSystem is
        /// used without a null check.
        /// </summary>
        public virtual void PageInit()
        {
            if (Page.Header != null)
            {
                string cityname = "全部";
                if (CurrentCity != null)
                {
                    cityname = CurrentCity.Name;
                }

                // A site-wide Title overrides every page's own title here and in SetTitle.
                if (ASSystem.Title == string.Empty)
                {
                    Page.Header.Title = ASSystem.sitetitle;
                }
                else
                {
                    Page.Header.Title = ASSystem.Title;
                }

                if (ASSystem.KeyWord == string.Empty)
                {

                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                          "<meta name=\"keywords\" content=\"" + ASSystem.sitetitle + ", " + cityname + ", " + cityname +
                          ASSystem.sitename + "，" + cityname + "购物，" + cityname + "团购，" + cityname + "打折，团购，打折，精品消费，购物指南，消费指南\" />\r\n"));

                }
                else
                {
                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                            "<meta name=\"keywords\" content=\"" + ASSystem.KeyWord + "\" />\r\n"));

                }

                if (ASSystem.Description != string.Empty)
                {
                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                           "<meta name=\"description\" content=\"" + ASSystem.Description + "\" />\r\n"));

                }

                Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                           "<script type='text/javascript' src='" + WebRoot + "upfile/js/index.js'></script>\r\n"));

                //是否繁体
                string totw = CookieHelper.GetCookieValue("totw");

                // The "totw" flag is written before zhtotw.js is loaded, so the script sees it
                // when it runs.
                if (totw != string.Empty && totw == "zh_tw")
                {
                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                            "<script>totw=true;</script>\r\n"));
                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                           "<script src='" + WebRoot + "upfile/js/zhtotw.js'></script>\r\n"));
                }
                else
                {
                    Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                           "<script>totw=false;</script>\r\n"));
                }

                Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                           "<script>jQuery(document).ready(function () {jQuery(document).pngFix();}); </script>\r\n"));
                Page.Header.Controls.Add(new System.Web.UI.LiteralControl("<link rel=\"icon\" href=\"/upfile/icon/favicon.ico\" " +
                    "mce_href=\"/upfile/icon/favicon.ico\" type=\"image/x-icon\">"));
                Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                            "<link rel=\"stylesheet\" href=\"" + Css() + "\" type=\"text/css\" media=\"screen\" charset=\"utf-8\" />\r\n"));
                int uid = 0;
                if (AsUser != null)
                {
                    uid = AsUser.Id;
                }
                // LOGINUID is 0 for anonymous visitors.
                Page.Header.Controls.Add(new System.Web.UI.LiteralControl(

                            "<script>webroot='" + WebRoot + "';LOGINUID='" + uid + "';</script>\r\n"));
            }
        }



        /// <summary>
        /// Head markup as a string, for pages without a server-side head. It always uses the
        /// default stylesheet, never the theme.
        /// </summary>
        public string PageInitStr()
        {

            StringBuilder backbuilder = new StringBuilder();

            backbuilder.Append("<script src='" + WebRoot + "upfile/js/index.js'></script>\r\n");


            backbuilder.Append("<link rel=\"stylesheet\" href=\"" + WebRoot + "upfile/css/index.css\" type=\"text/css\" media=\"screen\" charset=\"utf-8\" />\r\n");
            int uid = 0;
            if (AsUser != null)
            {
                uid = AsUser.Id;
            }
            backbuilder.Append("<script>webroot='" + WebRoot + "';LOGINUID='" + uid + "';</script>\r\n");

            return backbuilder.ToString();
        }

        /// <summary>
        /// Returns the flag MailHelper sets through the ref argument; error holds its message. It
        /// returns false before sending when mail settings, recipients, subject or body are empty.
        /// </summary>
        public bool SendMail(List<string> toMails, string subject, string body, out string error)
        {
            bool isBodyHtml = false;
            error = string.Empty;

            //增加发送成功的返回值--
            if (ASSystem != null)
            {
                //首先判断数据资源是否合法
                if (ASSystem.mailfrom == string.Empty || ASSystem.mailhost == string.Empty ||
                    ASSystem.mailpass == string.Empty || ASSystem.mailuser == string.Empty)
                {
                    return false;
                }

                //判断发送需要的数据是否合法
                if (toMails.Count == 0 || subject == string.Empty || body == string.Empty)
                {
                    return false;
                }
                int port = Helper.GetInt(ASSystem.mailport, 0);
                // When GetInt yields 0 for the configured port, port 25 is used.
                if (port == 0)
                {
                    port = 25;
                }
                error = Utils.MailHelper.sendMail(subject, body, ASSystem.mailfrom, toMails, ASSystem.mailhost,

                 port, ASSystem.mailuser, ASSystem.mailpass, ASSystem.MailSSL, ASSystem.mailreply, ref isBodyHtml);

            }
            return isBodyHtml;
        }
        public bool SendSMS(List<string> mobiles, string content)
        {
            if (ASSystem.smsuser == string.Empty || ASSystem.smspass == string.Empty)
            {
                return false;
            }
            string b = string.Empty;
            for (int i = 0; i < mobiles.Count; i++)
            {
                // ["a","b"] gives ",a,b"; the leading comma is cut next. An empty list still calls
                // SendSms with "".
                b += "," + mobiles[i];
            }
            if (b.Length > 0)
            {
                b = b.Substring(1);
            }
            return WebSiteHelper.SendSms(ASSystem.smsuser, ASSystem.smspass, b, content);

        }
        /// <summary>
        /// 设置cookies信息
        /// </summary>
        /// <param name="cookiename">cookies的键</param>
        /// <param name="msg">cookies的值</param>
        public void SetCookie(string cookiename, string msg)
        {
            // Each call sends a whole new "Tuan" cookie holding only this subkey. It replaces the
            // browser's copy, so other subkeys are lost, and within one response the last call
            // wins. With no expiry this is a session cookie.
            HttpCookie aCookie = new HttpCookie("Tuan");

            aCookie.Values.Add(cookiename, DESEncrypt.Encrypt(msg, Getkey()));

            HttpContext.Current.Response.AppendCookie(aCookie);
        }

        public virtual void SetError(string errtext)
        {
            // Errors and successes share Session["err"]; "type" tells them apart (1 error, 2
            // success).
            Session["err"] = errtext;
            Session["type"] = 1;
        }

        public void SetRefer()
        {
            Utils.CookieHelper.SetCookie("refer", Request.Url.AbsoluteUri);
        }

        public void SetRefer(string url)
        {
            Utils.CookieHelper.SetCookie("refer", url);
        }

        public void SetSuccess(string successtext)
        {
            Session["err"] = successtext;
            Session["type"] = 2;
        }

        public void SetTitle(string title)
        {

            if (ASSystem.Title == string.Empty)
            {
                Page.Header.Title = title + "-" + ASSystem.sitetitle;
            }
            else
            {
                Page.Header.Title = ASSystem.Title;
            }

        }

        Maticsoft.Model.System _assystem = null;
        public Maticsoft.Model.System ASSystem
        {
            get
            {
                // Settings row 1 is read once per page instance. If the row is missing, the query
                // repeats on every access.
                if (_assystem == null)
                {
                    _assystem = new Maticsoft.BLL.System().GetModel(1);
                }
                return _assystem;
            }
            set { _assystem = value; }
        }
        System.Collections.Specialized.NameValueCollection _assytemarr = null;
        /// <summary>
        /// Rebuilt from ASSystem on every access.
        /// </summary>
        public System.Collections.Specialized.NameValueCollection ASSystemArr
        {
            get
            {
                if (ASSystem != null)
                {
                    _assytemarr = Helper.GetObjectProtery(ASSystem);
                }
                else
                {
                    _assytemarr = new System.Collections.Specialized.NameValueCollection();
                }
                return _assytemarr;
            }
        }



        Maticsoft.Model.UserInfo _asuser = null;
        public Maticsoft.Model.UserInfo AsUser
        {
            get
            {

                if (_asuser == null)
                {
                    if (Page.User.Identity.IsAuthenticated)
                    {
                        // Quotes are doubled for the SQL literal: O'Brien becomes 'O''Brien'.
                        // AsUser and ASUser keep separate caches.
                        List<Maticsoft.Model.UserInfo> userlist = new Maticsoft.BLL.UserInfo().GetModelList("Username='" + Page.User.Identity.Name.Replace("'", "''") + "'");
                        if (userlist.Count > 0)
                        {
                            _asuser = userlist[0];
                        }

                    }
                }

                return _asuser;
            }
        }


        Maticsoft.Model.UserInfo asuser = null;
        public Maticsoft.Model.UserInfo ASUser
        {
            get
            {
                if (asuser == null)
                {
                    if (Page.User.Identity.IsAuthenticated)
                    {
                        List<Maticsoft.Model.UserInfo> userlist = new Maticsoft.BLL.UserInfo().GetModelList("username='" +

                            User.Identity.Name.Replace("'", "''") + "'");
                        if (userlist.Count > 0)
                        {
                            asuser = userlist[0];
                        }

                    }
                }
                return asuser;
            }
        }

        System.Collections.Specialized.NameValueCollection _ASUserArr = null;
        public System.Collections.Specialized.NameValueCollection ASUserArr
        {
            get
            {
                if (ASUser != null)
                {
                    _ASUserArr = Helper.GetObjectProtery(ASUser);
                }
                else
                {
                    _ASUserArr = new System.Collections.Specialized.NameValueCollection();
                }
                return _ASUserArr;
            }
        }

        public string city
        {
            get
            {
                string backstr = "";
                Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
                DataSet ds = category.GetList(1, "zone='" + WebSiteHelper.GetCatalogName(CatalogType.City) + "'", "Sort_order desc");
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        backstr = ds.Tables[0].Rows[0]["Name"].ToString();

                    }
                }
                return backstr;
            }
        }

        DataTable _citylist = new DataTable();
        public DataTable CityList
        {
            get
            {

                // An empty result is queried again on every access. At most 1000 cities are read.
                if (_citylist.Rows.Count == 0)
                {
                    int count = 0;
                    _citylist = DbHelperSQL.GetDataTableByPager(1000,

                        1, "Sort_order desc", "Zone='" + WebSiteHelper.GetCatalogName(CatalogType.City) + "'", "category", ref count);

                }
                return _citylist;
            }
        }

        Maticsoft.Model.Category _city = null;
        public Maticsoft.Model.Category CurrentCity
        {
            get
            {
                if (_city == null)
                {
                    // The "cityid" cookie picks the city; without it the city with the highest
                    // Sort_order is used.
                    string cookiecity = CookieHelper.GetCookieValue("cityid");
                    if (cookiecity == string.Empty)
                    {
                        Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
                        DataSet ds = category.GetList(1, "zone='" + WebSiteHelper.GetCatalogName(CatalogType.City) + "'", "Sort_order desc");
                        if (ds.Tables.Count > 0)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                List<Maticsoft.Model.Category> list = category.DataTableToList(ds.Tables[0]);
                                if (list.Count > 0)
                                {
                                    _city = list[0];
                                }

                            }
                        }
                    }
                    else
                    {
                        _city = new Maticsoft.BLL.Category().GetModel(Helper.GetInt(cookiecity, 0));
                    }
                }
                return _city;
            }
        }

        Maticsoft.Model.Team _currentteam = null;
        public Maticsoft.Model.Team CurrentTeam
        {
            get
            {

                if (_currentteam == null)
                {
                    DataTable dt = new DataTable();
                    // Picks the running normal team with the highest sort_order, then the latest
                    // Begin_time. City_id 0 is shown in every city. The dates go into the SQL as
                    // DateTime.Now.ToString(), so the server culture's format must be one the
                    // database can parse.
                    if (CurrentCity == null)
                    {
                        dt = DbHelperSQL.SelectByFilter("*", "",
                            "",
                            "(select top 1 * from team where Team_type='normal' and Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() + "'  order by  sort_order desc,Begin_time desc) as t1");
                    }
                    else
                    {
                        dt = DbHelperSQL.SelectByFilter("*", "",
                        "",
                        "(select top 1 * from team where Team_type='normal' and (City_id=" + CurrentCity.Id + " or city_id=0) and  Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() + "'  order by  sort_order desc ,Begin_time desc ) as t1");

                    }

                    if (dt.Rows.Count > 0)
                    {
                        Maticsoft.BLL.Team team = new Maticsoft.BLL.Team();
                        //团队列表

                        List<Maticsoft.Model.Team> list = team.DataTableToList(dt);
                        if (list.Count > 0)
                        {
                            _currentteam = list[0];
                        }
                    }
                }
                return _currentteam;
            }
        }

        public string Domain
        {
            get
            {
                Regex r = new Regex(@"http://(.+?)/");
                return r.Replace(r.Match(Request.Url.AbsoluteUri).Value, "$1");
            }
        }

        public string ename
        {
            get
            {
                string backstr = "";
                Maticsoft.BLL.Category category = new Maticsoft.BLL.Category();
                DataSet ds = category.GetList(1, "zone='" + WebSiteHelper.GetCatalogName(CatalogType.City) + "'", "Sort_order desc");
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        backstr = ds.Tables[0].Rows[0]["ename"].ToString();

                    }
                }
                return backstr;
            }
        }

        public bool IsLogin
        {
            get
            {
                bool backbool = false;

                if (Page.User.Identity.IsAuthenticated)
                {
                    backbool = true;
                }

                return backbool;
            }
        }


        bool? _ismanager = null;

        public bool IsManage
        {
            get
            {
                if (_ismanager == null)
                {
                    // Manager "Y" in any case, or user id 1.
                    if (AsUser != null && (AsUser.Manager.ToUpper() == "Y" || ASUser.Id == 1))
                    {
                        _ismanager = true;
                    }

                    if (_ismanager == null)
                    {
                        _ismanager = false;
                    }
                }
                return _ismanager.Value;
            }
        }

        bool ispartner = false;
        public bool IsPartner
        {
            get
            {
                // Only a true result is kept; false checks the cookie again on the next access.
                if (!ispartner)
                {
                    if (GetCookie("partnerid") != string.Empty)
                    {
                        ispartner = true;
                    }
                    else
                    {
                        ispartner = false;
                    }
                }
                return ispartner;
            }
        }

        public bool IsSupper
        {
            get
            {
                // The decrypted "admin" subkey must equal 1.
                return Helper.GetInt(GetCookie(admin), 0) == 1;
            }
        }

        public string UserName
        {
            get
            {
                string backstr = string.Empty;
                if (Page.User.Identity.IsAuthenticated)
                {
                    backstr = Page.User.Identity.Name;
                }
                return backstr;
            }
        }
        public string WebRoot
        {
            get
            {
                // Application root with a trailing slash, "/" at the site root.
                return Page.ResolveUrl("~/");
            }
        }

        public string WWWprefix
        {
            get
            {
                Regex r = new Regex(@"http://(.+?)/");
                return r.Match(Request.Url.AbsoluteUri).Value;
            }
        }

    }

    /// <summary>
    /// Admin pages: base OnLoad (PageInit) runs first, then the login and admin-cookie check, then
    /// the manager check.
    /// </summary>
    public class BBasepage : BasePage
    {

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IncludeEditorJS();
            if (!IsLogin || GetCookie(admin) == string.Empty)
            {
                SetError("请先登录");
                SetRefer(Request.Url.AbsoluteUri);
                Response.Redirect("~/account/login.aspx");
                Response.End();
            }
            else if (!IsManage)
            {
                SetError("您不具备管理权限");
                Response.Redirect("~/index.aspx");
                Response.End();
            }
        }
    }

    /// <summary>
    /// Additionally needs the {admin} right or the super-admin cookie, checked after BBasepage has
    /// passed.
    /// </summary>
    public class SystemBBasePage : BBasepage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!CheckUserAuth(BasePage.admin) && !IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(Utils.WebSiteHelper.GetReferUrl());
                Response.End();
            }

        }
    }

}
