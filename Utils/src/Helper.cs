using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Utils
{
    /// <summary>
    /// 通用辅助：请求值的转换、对象转名值集合、随机串、时间戳、字符串处理
    /// </summary>
    public class Helper
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private const string RandomChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 转为整数：字符串须为整数；数值取整数部分；空值或无法转换时返回默认值
        /// </summary>
        public static int GetInt(object value, int defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            if (value is string)
            {
                int i;
                // Strings must be whole numbers, so "3.5" gives the default.
                return int.TryParse(((string)value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
            }
            try
            {
                // Non-string numbers are truncated toward zero, so 3.7 becomes 3 and -3.7 becomes
                // -3. Values outside the int range throw and return the default.
                return (int)decimal.Truncate(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 转为字符串：null 或空串时返回默认值
        /// </summary>
        public static string GetString(object value, string defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            string s = value.ToString();
            return s.Length == 0 ? defaultValue : s;
        }

        /// <summary>
        /// 转为金额：空值或无法转换时返回默认值
        /// </summary>
        public static decimal GetDecimal(object value, decimal defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            if (value is string)
            {
                decimal d;
                // NumberStyles.Number accepts invariant thousands separators, so "1,234.5" becomes
                // 1234.5. Currency symbols and exponents give the default.
                return decimal.TryParse(((string)value).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : defaultValue;
            }
            try
            {
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 转为时间：空值或无法转换时返回默认值
        /// </summary>
        public static DateTime GetDateTime(object value, DateTime defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            DateTime d;
            // Parsing uses the current culture.
            return DateTime.TryParse(value.ToString().Trim(), out d) ? d : defaultValue;
        }

        /// <summary>
        /// 转为布尔：true/1/on/yes 为真，false/0/off/no 为假，其余返回默认值
        /// </summary>
        public static bool GetBool(object value, bool defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            switch (value.ToString().Trim().ToLower())
            {
                case "true":
                case "1":
                case "on":
                case "yes":
                    return true;
                case "false":
                case "0":
                case "off":
                case "no":
                    return false;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// 对象的全部公共属性转为名值集合（名称不分大小写，null 为空串）
        /// </summary>
        public static NameValueCollection GetObjectProtery(object model)
        {
            NameValueCollection values = new NameValueCollection();
            if (model == null)
            {
                return values;
            }
            foreach (PropertyInfo p in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue with no index arguments would throw for
                // them.
                if (p.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object v = p.GetValue(model, null);
                values[p.Name] = v == null ? string.Empty : v.ToString();
            }
            return values;
        }

        /// <summary>
        /// 数据表第 rowIndex 行转为名值集合（列名为名称，NULL 为空串）；行不存在时为空集合
        /// </summary>
        public static NameValueCollection GetObjectProteryByDataTable(DataTable dt, int rowIndex)
        {
            NameValueCollection values = new NameValueCollection();
            if (dt == null || rowIndex < 0 || rowIndex >= dt.Rows.Count)
            {
                return values;
            }
            DataRow row = dt.Rows[rowIndex];
            foreach (DataColumn c in dt.Columns)
            {
                // DBNull.ToString gives an empty string.
                values[c.ColumnName] = row[c].ToString();
            }
            return values;
        }

        /// <summary>
        /// 由数字和大小写字母组成的随机串（券号、密钥）
        /// </summary>
        public static string GetRandomString(int length)
        {
            return GetRandomString(length, RandomChars);
        }

        /// <summary>
        /// 由 chars 中的字符组成的随机串
        /// </summary>
        internal static string GetRandomString(int length, string chars)
        {
            byte[] bytes = new byte[length];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                // Each random byte picks one character by remainder. A length of 0 gives an empty
                // string.
                sb.Append(chars[bytes[i] % chars.Length]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 时间转为 1970-01-01 UTC 起的秒数（本地时间）
        /// </summary>
        public static long GetTimeFix(DateTime time)
        {
            // ToUniversalTime treats an Unspecified kind as local time. Fractional seconds are
            // dropped.
            return (long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// 1970 起的秒数转为本地时间（GetTimeFix 的逆运算）
        /// </summary>
        public static DateTime GetWindowsTime(string unixTime)
        {
            // Non-numeric input throws rather than returning a default.
            return UnixEpoch.AddSeconds(long.Parse(unixTime, CultureInfo.InvariantCulture)).ToLocalTime();
        }

        /// <summary>
        /// 去掉 HTML 标记与实体，合并空白
        /// </summary>
        public static string NoHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            // Script blocks are removed first so their bodies do not remain as text once tags are
            // stripped. Singleline lets a block span lines.
            string s = Regex.Replace(html, @"<script[^>]*?>.*?</script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            s = Regex.Replace(s, @"<[^>]*>", "");
            // Decoding comes after tag removal, so "&lt;b&gt;" is kept as the text "<b>" rather
            // than being stripped.
            s = System.Web.HttpUtility.HtmlDecode(s);
            s = Regex.Replace(s, @"\s+", " ");
            return s.Trim();
        }

        /// <summary>
        /// 按显示宽度截取：汉字等非 ASCII 字符计 2，其余计 1，不超过 length
        /// </summary>
        public static string SubString(string s, int length)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            int width = 0;
            for (int i = 0; i < s.Length; i++)
            {
                // Example with length 5: "ab汉字" counts 1, 2, 4 and then 6, giving "ab汉". Accented
                // Latin letters also count 2.
                width += s[i] > 127 ? 2 : 1;
                if (width > length)
                {
                    return s.Substring(0, i);
                }
            }
            return s;
        }

        /// <summary>
        /// MD5 摘要（UTF-8），32 位小写十六进制
        /// </summary>
        public static string MD5(string s)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // Encoding.GetBytes throws on null, so s must not be null.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
