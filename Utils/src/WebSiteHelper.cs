/*
 * Static helpers for a web site: SQL Server backup and restore through script files, Base64 and
 * name lookups for catalogs and payments, HTML builders for pagers and quotes, page and template
 * loading, remote page fetching, JSON wrapping, logging and SMS sending. BackUpAll and
 * BackUpSingle choose a file under backup/ and hand each table to BackUpSingleTable. That method
 * appends statements that each start with ";\r\n", and both Restore overloads split text on that
 * same separator, so the writer and the readers must stay in step. Backup and restore errors are
 * caught and passed to LogWrite under a yyyyMMddHHmmss stamp taken when the run starts, so one
 * run's messages land in one log file. Apart from three fixed lookup arrays indexed by enum
 * values, the class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using System.Text.RegularExpressions;



namespace Utils
{
    public class WebSiteHelper
    {
        /// <summary>
        /// Indexed by the numeric value of CatalogType, so the order here must match that enum;
        /// GetCatalogType is the reverse mapping and turns "public" into CatalogType.aspublic.
        /// </summary>
        private static string[] _catalognames = new string[]{"","city","group","express","partner","public"};
        /// <summary>
        /// Parallel to _payennames: the same PayType index gives the display name here and the code
        /// name there, so both arrays must keep one order that matches PayType.
        /// </summary>
        private static string[] _paycnnames = new string[] { "支付宝", "易宝", "财付通", "中国移动", "网银在线", "余额付款","线下支付","" };
        private static string[] _payennames = new string[] { "alipay", "yeepay", "tenpay", "chinamobilepay", "chinabank", "credit","cash","" };

        /// <summary>
        /// Appends rather than overwrites, so each backup step adds to the same script; the file is
        /// created if absent and written as UTF-8, which is what Restore decodes.
        /// </summary>
        public static void BackUp(string sql, string file)
        {
            File.AppendAllText(file, sql, Encoding.UTF8);
        }
      
        public static void BackUpAll()
        {
            // This stamp names the log file for the whole run, so errors from every table go into
            // one log.
            string logname = DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "backup/";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                // One file holds every table; the name carries the time down to seconds, so two
                // runs within the same second append to the same file.
                string filename = path + "all_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss-") + "3.9.sql";
                // xtype 'U' selects user tables only; each is dumped in turn into the shared file,
                // and a failure inside one table is logged by BackUpSingleTable without stopping
                // the loop.
                DataTable dt = Maticsoft.DBUtility.DbHelperSQL.Query("select * from sysobjects where xtype='U'").Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    BackUpSingleTable(dr["name"].ToString(), filename, logname);
                }
            }
            catch (Exception err)
            {
                LogWrite(logname, err.Message);
            }
        }
        
        /// <summary>
        /// Any object is accepted and its ToString is used as the table name, both in the file name
        /// and in the table lookup.
        /// </summary>
        public static void BackUpSingle(object tablename)
        {
            string logname = DateTime.Now.ToString("yyyyMMddHHmmss");
            string path = AppDomain.CurrentDomain.BaseDirectory + "backup/";
            if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
            // Unlike BackUpAll, each call writes to its own file named after the table.
            string filename = path + tablename + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + "-3.9.sql";
            BackUpSingleTable(tablename.ToString(), filename,logname);
        }

        /// <summary>
        /// Writes a script that drops and recreates the table and then reinserts every row: schema
        /// first, then one insert per row, then IDENTITY_INSERT is switched off. Nothing is written
        /// unless exactly one user table has the given name; any exception is logged under logname
        /// and leaves whatever was already appended in the file.
        /// </summary>
        public static void BackUpSingleTable(string tablename,string file,string logname)
        {
            try
            {
                // Single quotes are doubled, so a name that contains a quote is still matched as a
                // literal.
                DataTable dt = Maticsoft.DBUtility.DbHelperSQL.Query("select * from sysobjects where name='" + (tablename ?? string.Empty).Replace("'", "''") + "' and type='U'").Tables[0];
                string sql = string.Empty;
                bool isAutoPrimaryKey = false;
                if (dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];
                    // Every statement starts with ";\r\n", the separator that Restore splits on,
                    // so the drop and the create run as separate commands.
                    sql += ";\r\nif(EXISTS(select * from sysobjects where  xtype='U' and name='" + dr["name"] + "'))drop table [" + dr["name"] + "]";
                    sql += ";\r\ncreate table [" + dr["name"] + "] \r\n (\r\n";
                    // Returns one row per column in column order, with its type name, size fields,
                    // identity flag, nullability and default text from syscomments. It also
                    // carries indid when the column is a key of the index with indid 1; columns
                    // outside that index get a null indid.
                    DataTable dt2 = Maticsoft.DBUtility.DbHelperSQL.Query("select t3.*,t2.indid from(select t1.*,syscomments.text as syscomments_text from (select syscolumns.colid as syscolumns_colid, syscolumns.name as syscolumns_name,syscolumns.id as syscolumns_id,syscolumns.xtype as syscolumns_xtype,syscolumns.length as syscolumns_length,syscolumns.status as syscolumns_status,syscolumns.prec as syscolumns_prec,syscolumns.scale as syscolumns_scale, syscolumns.colstat as syscolumns_colstat,syscolumns.cdefault as syscolumns_cdefault,syscolumns.isnullable as syscolumns_isnullable,systypes.name as systypes_name from syscolumns  inner join systypes on(syscolumns.xusertype=systypes.xusertype) where syscolumns.id=" + dr["id"] + ") t1 left join syscomments on(t1.syscolumns_cdefault=syscomments.id))t3 left join (select sysindexes.id,sysindexes.indid,colid from sysindexes inner join sysindexkeys on(sysindexes.id=sysindexkeys.id) where sysindexes.id=" + dr["id"] + " and sysindexes.indid=1)t2 on(t3.syscolumns_colid=t2.colid) order by syscolumns_colid asc").Tables[0];
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        DataRow dr2 = dt2.Rows[i];
                        sql += "[" + dr2["syscolumns_name"] + "] " + dr2["systypes_name"];
                        switch (dr2["systypes_name"].ToString())
                        {
                            case "decimal":
                            case "numeric":
                                sql += "(" + dr2["syscolumns_prec"] + "," + dr2["syscolumns_scale"] + ")";
                                break;
                            case "char":
                            case "varchar":
                            case "nchar":
                            case "nvarchar":
                            case "binary":
                            case "varbinary":
                                // A prec of -1 marks a max-length column, so nvarchar with prec -1
                                // becomes nvarchar(max); other lengths are written from prec.
                                sql += "(" + (Convert.ToInt32(dr2["syscolumns_prec"]) == -1 ? "max" : dr2["syscolumns_prec"]) + ")";
                                break;
                        }
                        // Any column with a positive colstat is written as identity(1,1), whatever
                        // seed and step the source had, and the table is flagged for
                        // IDENTITY_INSERT.
                        if (Convert.ToInt32(dr2["syscolumns_colstat"]) > 0)
                        {
                            sql += " identity(1,1)";
                            isAutoPrimaryKey = true;
                        }
                        if (Convert.ToInt32(dr2["syscolumns_isnullable"]) == 0)
                        {
                            sql += " not null";
                        }
                        else
                        {
                            sql += " null";
                        }
                        // The empty check keeps Convert away from a null indid. Only the first
                        // column in order can be marked primary key, so a key column that is not
                        // first, and any extra key columns, are not declared.
                        if (dr2["indid"].ToString().Length > 0 && Convert.ToInt32(dr2["indid"]) == 1 && i == 0)
                        {
                            sql += " primary key";
                        }
                        if (Convert.ToInt32(dr2["syscolumns_cdefault"]) > 0)
                        {
                            // The default's stored text, such as (0) or (getdate()), is appended
                            // unchanged.
                            sql += " default " + dr2["syscomments_text"];
                        }
                        // Every column, the last one included, ends with a comma before the
                        // closing parenthesis.
                        sql += ",\r\n";
                    }
                    sql += ") ;\r\n";
                    // IDENTITY_INSERT must be ON so that the inserts below can supply explicit
                    // identity values; it is turned OFF after the last row.
                    if (isAutoPrimaryKey)
                    {
                        sql += ";\r\nSET IDENTITY_INSERT  [" + dr["name"] + "] ON";
                    }
                    // The schema is written before any rows are read, so a failure while reading
                    // data still leaves the create statement in the file.
                    BackUp(sql, file);
                    sql = string.Empty;
                    // Loads the whole table into memory; each row then becomes one insert appended
                    // to the file on its own.
                    DataTable dt3 = Maticsoft.DBUtility.DbHelperSQL.Query("select * from [" + dr["name"] + "]").Tables[0];
                    for (int i = 0; i < dt3.Rows.Count; i++)
                    {
                        string values = string.Empty;
                        string keys = string.Empty;
                        DataRow dr3 = dt3.Rows[i];
                        // Columns come from dt2, so the insert lists the same columns, in the same
                        // order, as the create statement.
                        for (int j = 0; j < dt2.Rows.Count; j++)
                        {
                            DataRow dr2 = dt2.Rows[j];
                            keys += ",[" + dr2["syscolumns_name"] + "]";
                            string val = dr3[dr2["syscolumns_name"].ToString()].ToString();
                            // Order matters: DBNull and byte[] are checked before the string
                            // value, because their ToString forms would otherwise be quoted as
                            // text.
                            if (dr3[dr2["syscolumns_name"].ToString()] is System.DBNull)
                            {
                                values += ",null";
                            }
                            else if (dr3[dr2["syscolumns_name"].ToString()] is byte[])
                            {
                                // Bytes become a hex literal; for example the bytes 0x1F and 0xA0
                                // give 0x1FA0.
                                values += ",0x" + BitConverter.ToString((byte[])dr3[dr2["syscolumns_name"].ToString()]).Replace("-", "");
                            }
                            else if (val == string.Empty)
                            {
                                values += ",''";
                            }
                            else
                            {
                                    // Numbers and dates are quoted too and left for SQL Server to
                                    // convert. Doubling quotes keeps the literal closed, and the
                                    // space put into ";\r\n" stops Restore from splitting the
                                    // statement inside the value: "a;\r\nb" is written as 'a;
                                    // \r\nb'.
                                    values += ",'" + val.Replace("'", "''").Replace(";\r\n", "; \r\n") + "'";
                            }
                        }
                        // With no columns, keys stays empty and only the separator is written for
                        // that row.
                        if (keys.Length > 0)
                        {
                            // Substring(1) drops the leading comma that both lists were built
                            // with.
                            keys = ";\r\ninsert into [" + dr["name"] + "](" + keys.Substring(1) + ")values(" + values.Substring(1) + ")";
                        }
                        BackUp(sql + keys + ";\r\n", file);
                        sql = string.Empty;
                    }
                    if (isAutoPrimaryKey)
                    {
                        // sql is empty at this point, so only the OFF statement is written; a
                        // table without an identity column makes the call below append nothing.
                        sql = sql + ";" + "\r\n" + "SET IDENTITY_INSERT  [" + dr["name"] + "] OFF";
                    }
                    BackUp(sql, file);
                }
            }
            catch (Exception err)
            {
                LogWrite(logname, err.Message);
            }
        }

        /// <summary>
        /// Reverses BulletinListToJson: each {...} group becomes one entry whose key is the text
        /// after cityid: and whose value is the Base64 text after content:, decoded as UTF-8.
        /// Example: "{cityid:3,content:SGk=}" gives key "3" with value "Hi". The lazy match stops
        /// at the first }, and splitting on commas works because Base64 holds no commas or braces;
        /// a group without a comma throws IndexOutOfRangeException.
        /// </summary>
        public static NameValueCollection BulletinJsonToList(string data)
        {
            NameValueCollection myvalues = new NameValueCollection();
            Regex rx = new Regex(@"{(.+?)}");
            MatchCollection value = rx.Matches(data);
            for (int i = 0; i < value.Count; i++)
            {
                string text = value[i].Value.Replace("{", "").Replace("}", "");
                string[] temp = text.Split(',');
                myvalues.Add(temp[0].Replace("cityid:", ""), Decoder(temp[1].Replace("content:", "")));
            }
            return myvalues;
        }
        /// <summary>
        /// Content is Base64-encoded, so braces and commas inside it cannot break the format; keys
        /// are written as they are, so a key holding a comma or brace would not parse back.
        /// </summary>
        public static string BulletinListToJson(NameValueCollection myvalues)
        {
            string data = string.Empty;
            string[] keys = myvalues.AllKeys;
            for (int i = 0; i < keys.Length; i++)
            {
                data += "{cityid:" + keys[i] + ",content:" + Encoder(myvalues[keys[i]]) + "}";
            }
            return data;
        }

        /// <summary>
        /// Empty input comes back unchanged instead of going through Base64; text that is not valid
        /// Base64 throws FormatException.
        /// </summary>
        public static string Decoder(string source)
        {
            if (source == string.Empty)
            {
                return source;
            }
            byte[] bs = Convert.FromBase64String(source);
            return Encoding.UTF8.GetString(bs);
        }
        public static string Encoder(string source)
        {
            if (source == string.Empty)
            {
                return source;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(source));
        }

        /// <summary>
        /// Casts the enum to an index into _catalognames; a value outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string GetCatalogName(CatalogType type)
        {
            return _catalognames[(int)type];
        }
        /// <summary>
        /// Matching is exact and case-sensitive; any other text, empty included, gives
        /// CatalogType.none.
        /// </summary>
        public static CatalogType GetCatalogType( string catalogname)
        {
            switch (catalogname)
            {
                case "city": return CatalogType.city;
                case "group": return CatalogType.group;
                case "express": return CatalogType.express;
                case "partner": return CatalogType.partner;
                case "public": return CatalogType.aspublic;
                default: return CatalogType.none;
            }
        }
        /// <summary>
        /// Uses the same yyyyMMddHHmmss format that the backup and restore methods use for their
        /// log names.
        /// </summary>
        public static string GetCurrentDateString()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }
        /// <summary>
        /// Returns the sale price as tenths of the market price, with one decimal, followed by 折:
        /// market 200 and mall 130 give 6.5折. A price of zero or less on either side gives 0折
        /// instead of dividing.
        /// </summary>
        public static string GetDiscount(decimal marketprice, decimal mallprice)
        {
            if (marketprice <= 0 || mallprice <= 0)
            {
                return "0折";
            }
            return (mallprice / marketprice * 10).ToString("F1") + "折";
        }            

        /// <summary>
        /// Downloads the page and decodes it with the named encoding (an unknown name throws).
        /// Relative src and href values are then rewritten to absolute URIs resolved against the
        /// requested URL.
        /// </summary>
        public static string GetHtml(string url,string encode)
        {
            string html=string.Empty;
            Uri uriResult = new Uri(url);
            HttpWebResponse myHttpWebResponse;
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(uriResult);
            myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
            myHttpWebRequest.Method = "Get";
            myHttpWebRequest.KeepAlive = false;
            StreamReader reader = new StreamReader(myHttpWebResponse.GetResponseStream(), Encoding.GetEncoding(encode));
            html = reader.ReadToEnd();
            reader.Close();
            myHttpWebResponse.Close();
            Regex r = new Regex(@"(?is)(?<=src=(['""]?))(?!https?://)[^'""\s>]+(?=\1)", RegexOptions.Compiled);
            Regex r2 = new Regex(@"(?is)(?<=href=(['""]?))(?!https?://)[^'""\s>]+(?=\1)", RegexOptions.Compiled);
            string h = r.Replace(html, m => new Uri(uriResult, m.Value).AbsoluteUri);
            return r2.Replace(h, m => new Uri(uriResult, m.Value).AbsoluteUri);
        }
        public static string GetJson(Json json)
        {
            return JsonHelper.GetJsonFromObject(json);
        }
        /// <summary>
        /// Produces error 0 plus data, which holds the given dictionary under data and the type
        /// string under type; OrderedDictionary keeps the keys in insertion order for the
        /// serializer.
        /// </summary>
        public static string GetJson(OrderedDictionary jsondata ,string type)
        {
            OrderedDictionary data = new OrderedDictionary();
            data.Add("data", jsondata);
            data.Add("type", type);
            OrderedDictionary json2 = new OrderedDictionary();
            json2.Add("error", 0);
            json2.Add("data", data);
            return JsonHelper.GetJsonFromObject(json2);
        }
        public static string GetJson(string val,string type)
        {
            Json json = new Json(val,type);
            return JsonHelper.GetJsonFromObject(json);
        }

        /// <summary>
        /// Parses notes stored as entries joined by ^, each entry being time|admin|content. Entries
        /// without exactly three fields are skipped, and empty input yields an empty table that
        /// still has the three columns.
        /// </summary>
        public static DataTable GetOrder_AdminReMark(string adminremark)
        {
            DataTable dt = new DataTable();
            DataColumn column1 = new DataColumn("time", Type.GetType("System.DateTime"));
            DataColumn column2 = new DataColumn("adminname", Type.GetType("System.String"));
            DataColumn column3 = new DataColumn("content", Type.GetType("System.String"));
            dt.Columns.Add(column1);
            dt.Columns.Add(column2);
            dt.Columns.Add(column3);
            if (adminremark.Length > 0)
            {
                string[] list = adminremark.Split('^');
                for (int i = 0; i < list.Length; i++)
                {
                    string temp = list[i];
                    string[] li = temp.Split('|');
                    if (li.Length == 3)
                    {
                        DataRow dr = dt.NewRow();
                        // The DataTable converts this string to the DateTime column type, so a
                        // time that does not parse throws.
                        dr["time"] = li[0];
                        dr["adminname"] = li[1];
                        dr["content"] = li[2];
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// Builds a paginator with first/previous and next/last links around a window of up to nine
        /// page numbers that starts four before the current page. urlformat must contain {0}, which
        /// receives the page number. With no records, only the empty list is returned.
        /// </summary>
        public static string GetPagerHtml(int pagesize, int recordcount, int currentpage, string urlformat)
        {
            StringBuilder page = new StringBuilder();
            page.Append("<ul class=\"paginator\">");
            if (recordcount > 0)
            {
                // Ceiling division: 95 records at 10 per page give 9 + 1 = 10 pages. pagesize must
                // be positive, because zero throws DivideByZeroException.
                int pages = recordcount / pagesize + ((recordcount % pagesize > 0) ? 1 : 0);
                // Clamps an out-of-range page into 1..pages before any link is built.
                if (currentpage < 1) { currentpage = 1; }
                if (currentpage > pages) { currentpage = pages; }
                if (currentpage > 1)
                {
                    page.Append("<li><a href=\"" + String.Format(urlformat, 1) + "\">首页</a></li><li><a href=\"" + String.Format(urlformat, (currentpage - 1)) + "\">上一页</a></li>");
                }
                // Example: page 7 of 10 starts at 3 and stops at 10 when the pages run out; page 2
                // starts at 1 and shows 1 through 9.
                int start = currentpage - 4;
                if (start < 1) { start = 1; }
                for (int i = 1; (start <= pages) && (i <= 9); i++)
                {
                    if (start == currentpage)
                    {
                        page.AppendFormat("<li class=\"current\">" + start + "</li>");
                    }
                    else
                    {
                        page.AppendFormat("<li><a href=\"" + String.Format(urlformat, start) + "\">" + start + "</a></li>");
                    }
                    start++;
                }
                // First/previous and next/last links appear only when there is a page on that
                // side.
                if (currentpage < pages)
                {
                    page.Append("<li><a href=\"" + String.Format(urlformat, (currentpage + 1)) + "\">下一页</a></li><li><a href=\"" + String.Format(urlformat, pages) + "\">末页</a></li>");
                }
            }
            page.Append("</ul>");
            return page.ToString();
        }
        public static string GetPayCnName(PayType type)
        {
            return _paycnnames[(int)type];
        }
        public static string GetPayEnName(PayType type)
        {
            return _payennames[(int)type];
        }
        /// <summary>
        /// unpay, cancel and refund map to fixed Chinese labels, and pay looks up the display name
        /// of the service's payment type; any other state gives an empty string.
        /// </summary>
        public static string GetPayText(string state,string service)
        {
            string result = string.Empty;
            if (state == "unpay")
            {
                return "未支付";
            }
            else if (state == "cancel")
            {
                return "已取消";
            }
            else if (state == "refund")
            {
                return "已退款";
            }
            else if (state == "pay")
            {
                result = GetPayCnName(GetPayType(service));
            }
            return result;
        }

        /// <summary>
        /// Input is lowercased, so the English codes match in any letter case while the Chinese
        /// names must match exactly. Unknown names give PayType.none, and null throws
        /// NullReferenceException.
        /// </summary>
        public static PayType GetPayType(string payname)
        {
            payname = payname.ToLower();
            if (payname == "支付宝" || payname == "alipay")
            {
                return PayType.alipay;
            }
            else if (payname == "yeepay" || payname == "易宝")
            {
                return PayType.yeepay;
            }
            else if (payname == "财付通" || payname == "tenpay")
            {
                return PayType.tenpay;
            }
            else if (payname == "网银在线" || payname == "chinabank")
            {
                return PayType.chinabank;
            }
            else if (payname == "中国移动" || payname == "chinamobilepay")
            {
                return PayType.chinamobilepay;
            }
            else if (payname == "余额付款" || payname == "credit")
            {
                return PayType.credit;
            }
            else if (payname == "线下支付" || payname == "cash")
            {
                return PayType.cash;
            }
            return PayType.none;
        }
        /// <summary>
        /// Needs a current HTTP request. Without a referrer it returns an app-relative "~/" login
        /// path, which the caller must resolve before using it as a URL.
        /// </summary>
        public static string GetReferUrl()
        {
            if (HttpContext.Current.Request.UrlReferrer != null)
            {
                return HttpContext.Current.Request.UrlReferrer.AbsoluteUri;
            }
            return "~/account/login.aspx";
        }
        /// <summary>
        /// Renders one quote for each non-empty line, where each line is split on |. The output
        /// shows field 0 as text, then an anchor opened with field 2 as its href and field 1 as its
        /// text, then field 3 in full-width parentheses. Text is HTML-encoded, and the href uses
        /// attribute encoding.
        /// </summary>
        public static string GetSpilt(string userreview)
        {
            string list = "";
            string[] a1 = new string[] {"\r\n"};
            string[] temp2 = userreview.Split(a1, StringSplitOptions.RemoveEmptyEntries);
            list = "<ul>";
            for (int i = 0; i < temp2.Length; i++)
            {
                string[] temp = temp2[i].Split('|');
                list += "<div><img src='/upfile/css/i/quote.gif'/>&nbsp&nbsp";
                // The index checks let a line with fewer than four fields render only the parts it
                // has.
                if (0 < temp.Length && temp[0] != null)
                    list += HttpUtility.HtmlEncode(temp[0]);
                if (2 < temp.Length && temp[2] != null)
                    list += "<span>--<a target='blank' href=\"" + HttpUtility.HtmlAttributeEncode(temp[2]) + "\">";
                if (1 < temp.Length && temp[1] != null)
                    list += HttpUtility.HtmlEncode(temp[1]) + "</a>";
                if (3 < temp.Length && temp[3] != null)
                    list += "（" + HttpUtility.HtmlEncode(temp[3]) + "）";
                list = list + "</span></div>";
            }
            return list += "</ul>";
        }
        
        public static void LoadPage(string path)
        {
            // Runs the page at path and writes its output straight into the current response;
            // control then returns to the caller.
            HttpContext.Current.Server.Execute(path, HttpContext.Current.Response.Output);
        }
        public static string LoadPageString(string path)
        {
            StringWriter sw = new StringWriter();
            // Executes the page the same way as LoadPage but captures it in a StringWriter, so the
            // caller gets the markup as text.
            HttpContext.Current.Server.Execute(path, sw);
            return sw.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Reads the file at the site-relative path as UTF-8 and replaces every {key} with its
        /// value; placeholders that have no matching key stay in the text.
        /// </summary>
        public static string LoadTemplate(string controlurl , NameValueCollection values)
        {
            string body = File.ReadAllText(HttpContext.Current.Server.MapPath(controlurl), Encoding.UTF8);
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"{(.+?)}");
            for (int i = 0; i < values.Keys.Count; i++)
            {
                body = body.Replace("{" + values.Keys[i] + "}", values[values.Keys[i]]);
            }
            return body;
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        public static void LogWrite(string logname, string content)
        {
            try
            {
                // Writes into a log folder under the application base directory, one file per
                // logname, with a timestamp after each line. The empty catch keeps logging
                // failures silent, so callers that log from their own catch blocks never get a
                // second exception.
                string path = AppDomain.CurrentDomain.BaseDirectory + "log";
                string file = path + "\\" + logname + ".log";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                File.AppendAllText(file, content + "      -----" + DateTime.Now + "\r\n");
            }
            catch
            { }
        }
        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="path">文件路径</param>
        public static void Restore(object path)
        {
            // Runs a backup script file against the configured database in 512000-byte chunks, so
            // the whole file is never held in memory. Statements are separated by ";\r\n", and
            // each failed statement is logged and skipped; path is used through ToString.
            string logname = DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                using (SqlConnection myconnect = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
                {
                    using (FileStream file = System.IO.File.OpenRead(path.ToString()))
                    {
                        try
                        {
                            myconnect.Open();
                            string query = string.Empty;
                            string[] sql = null;
                            long sqllength = file.Length;
                            int start = 0;
                            // one decoder for the whole file keeps a character split across two chunks whole
                            System.Text.Decoder utf8 = Encoding.UTF8.GetDecoder();
                            // Sized for the most characters that one full chunk can decode to, so
                            // GetChars never overruns it.
                            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(512000)];
                            while (sqllength > 0)
                            {
                                if (sqllength > 512000)
                                {
                                    byte[] buffer = new byte[512000];
                                    start += file.Read(buffer, 0, buffer.Length);
                                    query += new string(chars, 0, utf8.GetChars(buffer, 0, buffer.Length, chars, 0));
                                    string[] sp = new String[] { ";\r\n" };
                                    // The last piece may be a statement cut off at the chunk
                                    // boundary. All pieces but the last run now, and the last is
                                    // kept as the start of the next chunk's text: "A;\r\nB;\r\nC"
                                    // runs A and B and keeps C.
                                    sql = query.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                                    if (sql.Length > 1)
                                    {
                                        for (int i = 0; i < sql.Length - 1; i++)
                                        {
                                            try
                                            {
                                                SqlCommand cmd = new SqlCommand(sql[i], myconnect);
                                                cmd.ExecuteNonQuery();
                                            }
                                            catch (Exception err)
                                            {
                                                LogWrite(logname, err.Message);
                                            }
                                        }
                                    }
                                    if (sql.Length >= 1)
                                    {
                                        // With a single piece nothing runs and the whole text
                                        // carries over. RemoveEmptyEntries drops the empty tail
                                        // after a trailing separator, so the last complete
                                        // statement then waits for the next chunk or for the final
                                        // run below.
                                        query = sql[sql.Length - 1];
                                    }
                                    sqllength -= buffer.Length;
                                }
                                else
                                {
                                    // Final chunk: the remaining bytes are read, split and run the
                                    // same way, and the loop ends.
                                    byte[] buffer = new byte[sqllength];
                                    start += file.Read(buffer, 0, (int)sqllength);
                                    query += new string(chars, 0, utf8.GetChars(buffer, 0, buffer.Length, chars, 0));
                                    string[] sp = new String[] { ";\r\n" };
                                    sql = query.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                                    if (sql.Length > 1)
                                    {
                                        for (int i = 0; i < sql.Length - 1; i++)
                                        {
                                            try
                                            {
                                                SqlCommand cmd = new SqlCommand(sql[i], myconnect);
                                                cmd.ExecuteNonQuery();
                                            }
                                            catch (Exception err)
                                            {
                                                LogWrite(logname, err.Message);
                                            }
                                        }
                                    }
                                    if (sql.Length >= 1)
                                    {
                                        query = sql[sql.Length - 1];
                                    }
                                    sqllength = 0;
                                }
                            }
                            // Whatever was held back after the last chunk is the final statement,
                            // and it runs here.
                            if (query != string.Empty)
                            {
                                try
                                {
                                    SqlCommand cmd = new SqlCommand(query, myconnect);
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception err)
                                {
                                    LogWrite(logname, err.Message);
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            LogWrite(logname, err.Message);
                        }
                        finally
                        {
                            file.Close();
                            myconnect.Close();
                        }
                    }
                }
            }
            catch(Exception err2)
            {
                LogWrite(logname, err2.Message);
            }
        }
        /// <summary>
        /// Runs a script held in memory, split on ";\r\n". Returns true only if every statement
        /// ran, and false after any failure, a failed connection included. Empty input returns true
        /// without opening a connection.
        /// </summary>
        public static bool Restore(string sql)
        {
            bool flag = true;
            if (sql == string.Empty)
            {
                return true;
            }
            SqlConnection myconnect = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            string logname = DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                myconnect.Open();
                string[] sp = new String[] { ";\r\n" };
                string[] sqls = null;
                sqls = sql.Split(sp, StringSplitOptions.RemoveEmptyEntries);
                if (sqls != null && sqls.Length > 0)
                {
                    for (int i = 0; i < sqls.Length; i++)
                    {
                        // Pieces of five characters or fewer, such as blanks or stray fragments
                        // between separators, are skipped rather than sent.
                        if (sqls[i].Length > 5)
                        {
                            try
                            {
                                SqlCommand cmd = new SqlCommand(sqls[i], myconnect);
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception err)
                            {
                                flag = false;
                                // The failing statement is appended to the message, so the log
                                // shows what did not run.
                                LogWrite(logname, err.Message + sqls[i]);
                            }
                        }
                    }
                }

                return flag;
            }
            catch (Exception err)
            {
                LogWrite(logname, err.Message);
                flag = false;
            }
            finally
            {
                myconnect.Close();
            }
            return flag;
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        public static bool SendSms(string username, string password, string phone, string message)
        {
            // Returns false without sending when the phone number is empty or no SMS module is
            // available; otherwise it returns the module's own result.
            bool b = false;
            if (phone.Length > 0)
            {
                Module.ISMS iobj = ModuleHelper.SMSModule;
                if (iobj != null)
                {
                    b = iobj.SendSMS(username, password, phone, message);
                }
            }
            return b;
        }
    }
}
