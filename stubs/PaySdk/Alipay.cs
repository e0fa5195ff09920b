// Stand-in for the Alipay (支付宝) .NET SDK classes in namespace AlipayClass that the alipay pay and
// notify pages call. Requests are signed with MD5 over the sorted non-empty key=value pairs (sign and
// sign_type excluded) joined with '&' followed directly by the key, lower-case hex in the input
// charset; AlipayNotify.Mysign is that signature over a received notification, and
// AlipayNotify.ResponseTxt is the gateway's answer to notify_verify ("true" only when the gateway
// confirms the notification). The gateway address comes from appSettings["AlipayGateway"]; unset,
// nobody answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using PaySdk;

namespace AlipayClass
{
    /// <summary>
    /// 支付宝公用函数
    /// </summary>
    public class AlipayFunction
    {
        /// <summary>
        /// 网关地址
        /// </summary>
        internal static string GatewayUrl
        {
            get { return Gateway.Address("AlipayGateway", "cooperate/gateway.do"); }
        }

        /// <summary>
        /// 签名（MD5，小写）
        /// </summary>
        internal static string Build_mysign(IDictionary<string, string> para, string key, string input_charset)
        {
            return Gateway.Md5(Gateway.Join(para) + key, Encoding.GetEncoding(input_charset));
        }

        /// <summary>
        /// 加上 sign、sign_type 后的请求地址
        /// </summary>
        internal static string Create_url(IDictionary<string, string> para, string key, string input_charset, string sign_type)
        {
            para["_input_charset"] = input_charset;
            para["sign"] = Build_mysign(para, key, input_charset);
            para["sign_type"] = sign_type;
            return Gateway.Url(GatewayUrl, para, Encoding.GetEncoding(input_charset));
        }

        /// <summary>
        /// 防钓鱼时间戳：向网关查询 encrypt_key，查不到时为空串
        /// </summary>
        public static string Query_timestamp(string partner)
        {
            Dictionary<string, string> para = new Dictionary<string, string>();
            para["service"] = "query_timestamp";
            para["partner"] = partner;
            string xml = Gateway.Ask(Gateway.Url(GatewayUrl, para, Encoding.UTF8));
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("/alipay/response/timestamp/encrypt_key");
                return node == null ? string.Empty : node.InnerText;
            }
            catch (XmlException)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 带签名的支付宝请求：参数名与参数值一一对应
    /// </summary>
    public abstract class AlipayRequest
    {
        private readonly Dictionary<string, string> para = new Dictionary<string, string>();
        private readonly string key;
        private readonly string input_charset;
        private readonly string sign_type;

        protected AlipayRequest(string service, string[] names, string[] values, string key, string input_charset, string sign_type)
        {
            para["service"] = service;
            for (int i = 0; i < names.Length; i++)
            {
                para[names[i]] = values[i];
            }
            this.key = key;
            this.input_charset = input_charset;
            this.sign_type = sign_type;
        }

        /// <summary>
        /// 带签名的请求地址
        /// </summary>
        public string Create_url()
        {
            return AlipayFunction.Create_url(para, key, input_charset, sign_type);
        }
    }

    /// <summary>
    /// 即时到账交易（create_direct_pay_by_user）
    /// </summary>
    public class AlipayService : AlipayRequest
    {
        private static readonly string[] Names = { "partner", "seller_email", "return_url", "notify_url", "show_url",
            "out_trade_no", "subject", "body", "total_fee", "paymethod", "defaultbank", "anti_phishing_key",
            "exter_invoke_ip", "price", "quantity", "item_url", "logistics_fee", "logistics_type", "logistics_payment",
            "payment_type" };

        public AlipayService(string partner, string seller_email, string return_url, string notify_url, string show_url,
            string out_trade_no, string subject, string body, string total_fee, string paymethod, string defaultbank,
            string encrypt_key, string exter_invoke_ip, string price, string quantity, string item_url,
            string logistics_fee, string logistics_type, string logistics_payment,
            string key, string input_charset, string sign_type)
            : base("create_direct_pay_by_user", Names, new string[] { partner, seller_email, return_url, notify_url,
                show_url, out_trade_no, subject, body, total_fee, paymethod, defaultbank, encrypt_key, exter_invoke_ip,
                price, quantity, item_url, logistics_fee, logistics_type, logistics_payment, "1" },
                key, input_charset, sign_type)
        {
        }
    }

    /// <summary>
    /// 担保交易（trade_create_by_buyer）
    /// </summary>
    public class AlipaySecuredTransactionsService : AlipayRequest
    {
        private static readonly string[] Names = { "partner", "seller_email", "return_url", "notify_url", "show_url",
            "out_trade_no", "subject", "body", "price", "logistics_fee", "logistics_type", "logistics_payment",
            "quantity", "logistics_company", "receive_address", "receive_name", "receive_zip", "receive_phone",
            "receive_mobile", "trade_status", "show_quantity", "show_price", "item_url", "buyer_email", "discount",
            "payment_type" };

        public AlipaySecuredTransactionsService(string partner, string seller_email, string return_url, string notify_url,
            string show_url, string out_trade_no, string subject, string body, string price, string logistics_fee,
            string logistics_type, string logistics_payment, string quantity, string logistics_company,
            string receive_address, string receive_name, string receive_zip, string receive_phone, string receive_mobile,
            string trade_status, string show_quantity, string show_price, string item_url, string buyer_email,
            string discount, string key, string input_charset, string sign_type)
            : base("trade_create_by_buyer", Names, new string[] { partner, seller_email, return_url, notify_url, show_url,
                out_trade_no, subject, body, price, logistics_fee, logistics_type, logistics_payment, quantity,
                logistics_company, receive_address, receive_name, receive_zip, receive_phone, receive_mobile,
                trade_status, show_quantity, show_price, item_url, buyer_email, discount, "1" },
                key, input_charset, sign_type)
        {
        }
    }

    /// <summary>
    /// 确认发货（send_goods_confirm_by_platform），网关以XML应答
    /// </summary>
    public class AlipayService_Send : AlipayRequest
    {
        private static readonly string[] Names = { "partner", "trade_no", "logistics_name", "invoice_no",
            "transport_type", "seller_ip" };

        public AlipayService_Send(string partner, string trade_no, string logistics_name, string invoice_no,
            string transport_type, string seller_ip, string key, string input_charset, string sign_type)
            : base("send_goods_confirm_by_platform", Names, new string[] { partner, trade_no, logistics_name, invoice_no,
                transport_type, seller_ip }, key, input_charset, sign_type)
        {
        }
    }

    /// <summary>
    /// 支付宝通知：向网关核实通知（ResponseTxt），并按同样规则计算本站签名（Mysign）
    /// </summary>
    public class AlipayNotify
    {
        private readonly string responseTxt;
        private readonly string mysign;

        /// <param name="inputPara">通知参数，每项为 "名=值"</param>
        /// <param name="transport">访问模式 http/https（都使用配置的网关地址）</param>
        public AlipayNotify(ArrayList inputPara, string notify_id, string partner, string key, string input_charset,
            string sign_type, string transport)
        {
            Dictionary<string, string> para = new Dictionary<string, string>();
            foreach (object item in inputPara)
            {
                string s = Convert.ToString(item);
                int i = s.IndexOf('=');
                if (i > 0)
                {
                    para[s.Substring(0, i)] = s.Substring(i + 1);
                }
            }
            mysign = AlipayFunction.Build_mysign(para, key, input_charset);

            Dictionary<string, string> verify = new Dictionary<string, string>();
            verify["service"] = "notify_verify";
            verify["partner"] = partner;
            verify["notify_id"] = notify_id;
            responseTxt = Gateway.Ask(Gateway.Url(AlipayFunction.GatewayUrl, verify, Encoding.UTF8));
        }

        /// <summary>
        /// 网关对通知的核实结果："true" 表示是支付宝发来的通知
        /// </summary>
        public string ResponseTxt
        {
            get { return responseTxt; }
        }

        /// <summary>
        /// 本站按通知参数和密钥计算的签名
        /// </summary>
        public string Mysign
        {
            get { return mysign; }
        }
    }
}
