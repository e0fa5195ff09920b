using System;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 报文工具：流水号、金额换算、报文解析、签名与验签。
    /// signType 为 MD5 时以 signKey 作 HMAC-MD5 密钥；为 RSA 时用商户证书（NorneBexCert）。
    /// </summary>
    public class IPosMUtil
    {
        /// <summary>
        /// 请求流水号
        /// </summary>
        public static string getTicks()
        {
            // The value is the tick count of local time in 100-nanosecond units, an 18-digit
            // decimal string for current dates.
            return DateTime.Now.Ticks.ToString();
        }

        /// <summary>
        /// 商户证书公钥（十六进制）
        /// </summary>
        public static string GetPublicCertStr(string certPath, string password)
        {
            return NorneBexCert.GetPublicCertStr(certPath, password);
        }

        /// <summary>
        /// 元 转为 分 的整数字符串，例如 12.5 得 "1250"
        /// </summary>
        public static string getAmountStrForFen(double yuan)
        {
            // Halves round away from zero, so 0.125 gives "13" and -0.125 gives "-13".
            // InvariantCulture keeps the output to digits and an optional '-'.
            return ((long)Math.Round(yuan * 100, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 分 转为 元，空值为 0
        /// </summary>
        public static double getAmountForYuan(string fen)
        {
            if (string.IsNullOrEmpty(fen))
            {
                return 0;
            }
            // Decimal division keeps whole fen exact until the one conversion to double, so "1250"
            // gives 12.5. Text that is not a number throws FormatException.
            return (double)(decimal.Parse(fen, CultureInfo.InvariantCulture) / 100m);
        }

        /// <summary>
        /// 向网关发送报文，返回应答正文
        /// </summary>
        public static string httpRequest(string url, string data)
        {
            return new CommUtil().Post(url, data);
        }

        /// <summary>
        /// 把 k=v&amp;k=v 报文拆成表，值里可以再有 "="
        /// </summary>
        public static Hashtable parseStringToMap(string source)
        {
            Hashtable map = new Hashtable();
            if (string.IsNullOrEmpty(source))
            {
                return map;
            }
            foreach (string pair in source.Split('&'))
            {
                // A pair with no '=' or with an empty key (i == 0) is dropped, and a repeated key
                // keeps its last value. For example, "a=1&b=x=y&=z" gives a→1 and b→x=y.
                int i = pair.IndexOf('=');
                if (i > 0)
                {
                    map[pair.Substring(0, i)] = pair.Substring(i + 1);
                }
            }
            return map;
        }

        /// <summary>
        /// 生成签名域
        /// </summary>
        public static string genHmac(string src, string signType, string signKey, string certPath, string password)
        {
            // The match is exact and case-sensitive. Any other value goes to md5Hmac, which throws
            // unless it is "MD5".
            if (signType == "RSA")
            {
                string sign = NorneBexCert.MerchantCertSign(src, certPath, password);
                if (string.IsNullOrEmpty(sign))
                {
                    throw new Exception("RSA sign failed");
                }
                return sign;
            }
            return md5Hmac(src, signType, signKey);
        }

        /// <summary>
        /// 验证签名域
        /// </summary>
        public static bool verifyHmac(string source, string hmac, string signType, string signKey, string serverCert)
        {
            // An empty signature is a failed check, not an exception.
            if (string.IsNullOrEmpty(hmac))
            {
                return false;
            }
            if (signType == "RSA")
            {
                // An empty server certificate also gives false rather than an error.
                return !string.IsNullOrEmpty(serverCert) && NorneBexCert.PublicCertVeriSign(source, hmac, serverCert);
            }
            // B_to_Hstr produces upper-case hex, and the comparison ignores case, so a lower-case
            // hmac matches too.
            return string.Equals(md5Hmac(source, signType, signKey), hmac, StringComparison.OrdinalIgnoreCase);
        }

        private static string md5Hmac(string src, string signType, string signKey)
        {
            if (signType != "MD5")
            {
                throw new Exception("signType " + signType + " is not supported");
            }
            if (string.IsNullOrEmpty(signKey))
            {
                throw new Exception("signKey is null");
            }
            using (HMACMD5 md5 = new HMACMD5(Encoding.UTF8.GetBytes(signKey)))
            {
                return NorneBexCert.B_to_Hstr(md5.ComputeHash(Encoding.UTF8.GetBytes(src)));
            }
        }
    }
}
