// Stand-in for the Tenpay (财付通) .NET SDK classes in namespace tenpay that the tenpay pay and
// return pages call: PayRequestHandler builds the signed redirect to the gateway, PayResponseHandler
// checks the signature of what the gateway sends back, TenpayUtil.BuildRandomStr. Signature: MD5 of
// the sorted non-empty key=value pairs (sign excluded) joined with '&' plus "&key=" and the key,
// upper-case hex. The gateway address comes from appSettings["TenpayGateway"].
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using PaySdk;

namespace tenpay
{
    /// <summary>
    /// 财付通工具类
    /// </summary>
    public class TenpayUtil
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 取指定长度的随机数字串
        /// </summary>
        public static string BuildRandomStr(int length)
        {
            StringBuilder sb = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(random.Next(10));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 签名：排序后的参数串加 &amp;key=密钥 的MD5（大写）
        /// </summary>
        internal static string Sign(IDictionary<string, string> para, string key)
        {
            return Gateway.Md5(Gateway.Join(para) + "&key=" + key, Encoding.UTF8).ToUpper();
        }
    }

    /// <summary>
    /// 即时到账支付请求：生成带签名的财付通支付网关地址
    /// </summary>
    public class PayRequestHandler
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string gateUrl;
        private string key = string.Empty;

        public PayRequestHandler(HttpContext httpContext)
        {
        }

        /// <summary>
        /// 初始化网关地址和默认参数
        /// </summary>
        public void init()
        {
            gateUrl = Gateway.Address("TenpayGateway", "cgi-bin/v1.0/pay_gate.cgi");
            parameters.Clear();
            setParameter("cmdno", "1");
            setParameter("date", DateTime.Now.ToString("yyyyMMdd"));
            setParameter("fee_type", "1");
            setParameter("bank_type", "0");
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        public void setParameter(string name, string value)
        {
            parameters[name] = value;
        }

        /// <summary>
        /// 带签名的支付请求地址
        /// </summary>
        public string getRequestURL()
        {
            parameters["sign"] = TenpayUtil.Sign(parameters, key);
            return Gateway.Url(gateUrl, parameters, Encoding.UTF8);
        }
    }

    /// <summary>
    /// 支付结果应答：读取财付通回调参数并验证签名
    /// </summary>
    public class PayResponseHandler
    {
        private readonly HttpContext httpContext;
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private string key = string.Empty;

        public PayResponseHandler(HttpContext httpContext)
        {
            this.httpContext = httpContext;
            foreach (string name in httpContext.Request.QueryString.AllKeys)
            {
                if (name != null)
                {
                    parameters[name] = httpContext.Request.QueryString[name];
                }
            }
            if (httpContext.Request.HttpMethod == "POST")
            {
                foreach (string name in httpContext.Request.Form.AllKeys)
                {
                    if (name != null)
                    {
                        parameters[name] = httpContext.Request.Form[name];
                    }
                }
            }
        }

        public void setKey(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// 取回调参数，没有时为空串
        /// </summary>
        public string getParameter(string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) && value != null ? value : string.Empty;
        }

        /// <summary>
        /// 回调参数的签名是否正确
        /// </summary>
        public bool isTenpaySign()
        {
            return string.Equals(TenpayUtil.Sign(parameters, key), getParameter("sign"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 输出给财付通展示的页面：跳转到 url
        /// </summary>
        public void doShow(string url)
        {
            httpContext.Response.Write("<html><head><meta name=\"TENCENT_ONELINE_PAYMENT\" content=\"China TENCENT\">"
                + "<script type=\"text/javascript\">window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>"
                + "</head><body></body></html>");
            httpContext.Response.End();
        }
    }
}
