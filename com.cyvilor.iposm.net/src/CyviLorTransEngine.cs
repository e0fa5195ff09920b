using System;
using System.Collections.Specialized;
using System.Text;
using System.Collections;
using System.Web;
using com.cyvilor.iposm.net;
namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 统一支付平台交易引擎
    /// </summary>
    public class CyviLorTransEngine
    {
        /// <summary>
        /// B2C担保交易
        /// </summary>
        public static MerchantCommPayRes commB2C(MerchantCommPayReq req)
        {
            // Every entry point here runs in the same order: validate the merchant object, convert
            // it, call the gateway, and turn any non-empty errMsg into an Exception that carries
            // that text.
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            // The second argument picks the gateway transaction type. commB2C, commC2C, commPad
            // and commPay differ only in this string.
            CyviLorOrderReq order = ConvertUtil.payCommToOrder(req, "B2C-DOGUARANTEE");
            CyviLorCommResult comm = util.commRequest(order);
            // Success means only that errMsg is null or empty. Nothing else in the gateway result
            // is checked before it is mapped.
            validate = String.IsNullOrEmpty(comm.errMsg);
            if (!validate)
                throw new Exception(comm.errMsg);

            return ConvertUtil.commToRes(comm);
        }
        /// <summary>
        /// C2C担保交易
        /// </summary>
        public static MerchantCommPayRes commC2C(MerchantCommPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payCommToOrder(req, "C2C-DOGUARANTEE");
            CyviLorCommResult comm = util.commRequest(order);
            validate = String.IsNullOrEmpty(comm.errMsg);
            if (!validate)
                throw new Exception(comm.errMsg);

            return ConvertUtil.commToRes(comm);
        }

        /// <summary>
        /// 快捷预授权
        /// </summary>
        public static MerchantCommPayRes commPad(MerchantCommPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payCommToOrder(req, "DOAHTORIZATION");
            CyviLorCommResult comm = util.commRequest(order);
            validate = String.IsNullOrEmpty(comm.errMsg);
            if (!validate)
                throw new Exception(comm.errMsg);

            return ConvertUtil.commToRes(comm);
        }

        /// <summary>
        /// 直连支付
        /// </summary>
        public static MerchantCommPayRes commPay(MerchantCommPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payCommToOrder(req, "DODIRECTPAYMENT");
            CyviLorCommResult comm = util.commRequest(order);
            validate = String.IsNullOrEmpty(comm.errMsg);
            if (!validate)
                throw new Exception(comm.errMsg);

            return ConvertUtil.commToRes(comm);
        }

        /// <summary>
        /// 预授权撤销
        /// </summary>
        public static MerchantPadCancelRes padCancel(MerchantPadCancelReq obj)
        {
            Boolean validate = obj.validate();
            if (!validate)
                throw new Exception(obj.errMsg);

            TransactionUtil util = new TransactionUtil();
            // padCancel, padOK, queryOrder and refundOrder each have their own converter pair and
            // gateway call, unlike the four pay types, which share payCommToOrder or payToOrder.
            CyviLorPadCancelReq query = ConvertUtil.padCancelReqMerToHi(obj);
            CyviLorPadCancelRes order = util.padCancel(query);

            validate = String.IsNullOrEmpty(order.errMsg);
            if (!validate)
                throw new Exception(order.errMsg);

            return ConvertUtil.padCancelResMerToHi(order);
        }

        /// <summary>
        /// 预授权完成请求
        /// </summary>
        public static MerchantPadOKRes padOK(MerchantPadOKReq obj)
        {
            Boolean validate = obj.validate();
            if (!validate)
                throw new Exception(obj.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorPadOKReq query = ConvertUtil.padOKReqMerToHi(obj);
            CyviLorPadOKRes order = util.padOK(query);

            validate = String.IsNullOrEmpty(order.errMsg);
            if (!validate)
                throw new Exception(order.errMsg);

            return ConvertUtil.padOKResMerToHi(order);
        }

        /// <summary>
        /// HttpRequest.Form和HttpRequest.QueryString的接收
        /// </summary>
        public static MerchantPayResult payResult(NameValueCollection param)
        {
            // Form or query values are first joined into one k=v&k=v string, so both overloads
            // feed the same text to parseOrderRequest.
            return payResult(keyValueToString(param));
        }
        /// <summary>
        /// 处理后台推送
        /// </summary>
        public static MerchantPayResult payResult(String source)
        {
            // This overload has no validate() step. Any problem found while parsing the pushed
            // text shows up only through res.errMsg.
            CyviLorOrderRes res = new TransactionUtil().parseOrderRequest(source);

            if (!String.IsNullOrEmpty(res.errMsg))
                throw new Exception(res.errMsg);

            return ConvertUtil.payResultToRes(res);
        }
        /// <summary>
        /// 查询交易
        /// </summary>
        public static MerchantPayResult queryOrder(MerchantQueryOrderReq query)
        {
            Boolean validate = query.validate();
            if (!validate)
                throw new Exception(query.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorQueryReq queryReq = ConvertUtil.queryMerToHi(query);
            CyviLorOrderRes order = util.queryOrder(queryReq);

            validate = String.IsNullOrEmpty(order.errMsg);
            if (!validate)
                throw new Exception(order.errMsg);

            return ConvertUtil.payResultToRes(order);
        }

        /// <summary>
        /// 退款
        /// </summary>
        public static MerchantRefundRes refundOrder(MerchantRefundReq obj)
        {
            Boolean validate = obj.validate();
            if (!validate)
                throw new Exception(obj.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorRefundReq refund = ConvertUtil.refundReqMerToHi(obj);
            CyviLorRefundRes res = util.refund(refund);

            validate = String.IsNullOrEmpty(res.errMsg);
            if (!validate)
                throw new Exception(res.errMsg);

            return ConvertUtil.refundResMerToHi(res);
        }

        /// <summary>
        /// B2C请求
        /// </summary>
        public static MerchantTokenPayRes tokenB2C(MerchantTokenPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            // Token calls use payToOrder and tokenRequest in place of payCommToOrder and
            // commRequest, with the same type strings as the matching comm methods.
            CyviLorOrderReq order = ConvertUtil.payToOrder(req, "B2C-DOGUARANTEE");
            CyviLorToken token = util.tokenRequest(order);

            validate = String.IsNullOrEmpty(token.errMsg);
            if (!validate)
                throw new Exception(token.errMsg);

            return ConvertUtil.tokenToRes(token);
        }
        /// <summary>
        /// C2C请求
        /// </summary>
        public static MerchantTokenPayRes tokenC2C(MerchantTokenPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payToOrder(req, "C2C-DOGUARANTEE");
            CyviLorToken token = util.tokenRequest(order);

            validate = String.IsNullOrEmpty(token.errMsg);
            if (!validate)
                throw new Exception(token.errMsg);

            return ConvertUtil.tokenToRes(token);
        }
        /// <summary>
        /// 快捷预授权
        /// </summary>
        public static MerchantTokenPayRes tokenPad(MerchantTokenPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payToOrder(req, "DOAHTORIZATION");
            CyviLorToken token = util.tokenRequest(order);

            validate = String.IsNullOrEmpty(token.errMsg);
            if (!validate)
                throw new Exception(token.errMsg);

            return ConvertUtil.tokenToRes(token);
        }
        /// <summary>
        /// 直连支付
        /// </summary>
        public static MerchantTokenPayRes tokenPay(MerchantTokenPayReq req)
        {
            Boolean validate = req.validate();
            if (!validate)
                throw new Exception(req.errMsg);

            TransactionUtil util = new TransactionUtil();
            CyviLorOrderReq order = ConvertUtil.payToOrder(req, "DODIRECTPAYMENT");
            CyviLorToken token = util.tokenRequest(order);

            validate = String.IsNullOrEmpty(token.errMsg);
            if (!validate)
                throw new Exception(token.errMsg);

            return ConvertUtil.tokenToRes(token);
        }

        /// <summary>
        /// These are server-variable names. keyValueToString drops a key listed here, so a
        /// collection that also holds server variables adds only the other fields to the message.
        /// Matching is case-sensitive, because Hashtable uses the default comparer. The table is
        /// rebuilt on every call.
        /// </summary>
        private static Boolean isFilter(String key)
        {
            Hashtable httpKey = new Hashtable();
            httpKey.Add("ALL_HTTP", "");
            httpKey.Add("ALL_RAW", "");
            httpKey.Add("APPL_PHYSICAL_PATH", "");
            httpKey.Add("AUTH_TYPE", "");
            httpKey.Add("AUTH_USER", "");
            httpKey.Add("LOGON_USER", "");
            httpKey.Add("REMOTE_USER", "");
            httpKey.Add("CONTENT_LENGTH", "");
            httpKey.Add("LOCAL_ADDR", "");
            httpKey.Add("PATH_INFO", "");
            httpKey.Add("PATH_TRANSLATED", "");
            httpKey.Add("QUERY_STRING", "");
            httpKey.Add("REMOTE_ADDR", "");
            httpKey.Add("REMOTE_HOST", "");
            httpKey.Add("REQUEST_METHOD", "");
            httpKey.Add("SCRIPT_NAME", "");
            httpKey.Add("SERVER_NAME", "");
            httpKey.Add("SERVER_PORT", "");
            httpKey.Add("SERVER_PORT_SECURE", "");
            httpKey.Add("SERVER_PROTOCOL", "");
            httpKey.Add("URL", "");
            httpKey.Add("HTTP_CONNECTION", "");
            httpKey.Add("HTTP_ACCEPT", "");
            httpKey.Add("HTTP_ACCEPT_ENCODING", "");
            httpKey.Add("HTTP_ACCEPT_LANGUAGE", "");
            httpKey.Add("HTTP_HOST", "");
            httpKey.Add("HTTP_USER_AGENT", "");
            httpKey.Add("CONTENT_TYPE", "");
            httpKey.Add("HTTP_CACHE_CONTROL", "");
            httpKey.Add("HTTP_CONTENT_LENGTH", "");
            httpKey.Add("HTTP_CONTENT_TYPE", "");
            httpKey.Add("HTTP_REFERER", "");

            return httpKey.ContainsKey(key);
        }

        /// <summary>
        /// This builds k=v&amp;k=v in collection order. A pair whose key or value is null or empty
        /// is skipped, so an empty collection gives an empty string.
        /// </summary>
        private static String keyValueToString(NameValueCollection param)
        {
            String str = "";
            for (int i = 0; i < param.Count; i++)
            {
                String key = param.Keys[i];
                // For a key that was sent more than once, the NameValueCollection indexer returns
                // its values joined by commas.
                String value = param[key];
                if (!String.IsNullOrEmpty(key) && !String.IsNullOrEmpty(value))
                {
                    // '+' becomes %2B before decoding so that a literal plus survives; otherwise
                    // UrlDecode would read it as a space. For example, "a+b" stays "a+b" and
                    // "a%20b" becomes "a b".
                    value = HttpUtility.UrlDecode(value.Replace("+", "%2B"), Encoding.UTF8);
                    if (!isFilter(key))
                    {

                        // Only the first kept pair goes in without a leading '&'.
                        if (str.Length <= 0)
                        {
                            str += key + "=" + value;
                        }
                        else
                        {
                            str += "&" + key + "=" + value;
                        }
                    }

                }
            }
            return str;
        }
    }
}
