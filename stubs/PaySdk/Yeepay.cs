// Stand-in for the YeePay (易宝) .NET SDK classes in namespace com.yeepay.bank that the yeepay
// callback page calls: FormatQueryString.GetQueryString and Buy.VerifyCallback, which checks the
// callback's hmac: HMAC-MD5 with the merchant key over p1_MerId, r0_Cmd, r1_Code, r2_TrxId, r3_Amt,
// r4_Cur, r5_Pid, r6_Order, r7_Uid, r8_MP and r9_BType joined in that order, lower-case hex.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using PaySdk;

namespace com.yeepay.bank
{
    /// <summary>
    /// 读取回调地址中的参数
    /// </summary>
    public class FormatQueryString
    {
        /// <summary>
        /// 取查询串参数，没有时为空串
        /// </summary>
        public static string GetQueryString(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? string.Empty;
        }
    }

    /// <summary>
    /// 支付回调的验证结果
    /// </summary>
    public class BuyCallbackResult
    {
        internal BuyCallbackResult(string r1_Code, string r3_Amt, string r6_Order, string r9_BType, string errMsg)
        {
            R1_Code = r1_Code;
            R3_Amt = r3_Amt;
            R6_Order = r6_Order;
            R9_BType = r9_BType;
            ErrMsg = errMsg;
        }

        /// <summary>支付结果，"1"为成功</summary>
        public string R1_Code { get; private set; }
        /// <summary>支付金额</summary>
        public string R3_Amt { get; private set; }
        /// <summary>商户订单号</summary>
        public string R6_Order { get; private set; }
        /// <summary>通知类型：1 浏览器重定向，2 服务器点对点</summary>
        public string R9_BType { get; private set; }
        /// <summary>错误信息，签名正确时为空</summary>
        public string ErrMsg { get; private set; }
    }

    /// <summary>
    /// 网银支付
    /// </summary>
    public class Buy
    {
        /// <summary>
        /// 验证支付回调的hmac
        /// </summary>
        public static BuyCallbackResult VerifyCallback(string p1_MerId, string r0_Cmd, string r1_Code, string r2_TrxId,
            string r3_Amt, string r4_Cur, string r5_Pid, string r6_Order, string r7_Uid, string r8_MP, string r9_BType,
            string rp_PayDate, string hmac, string key)
        {
            string source = p1_MerId + r0_Cmd + r1_Code + r2_TrxId + r3_Amt + r4_Cur + r5_Pid + r6_Order + r7_Uid + r8_MP + r9_BType;
            string mine;
            using (HMACMD5 md5 = new HMACMD5(Encoding.UTF8.GetBytes(key ?? string.Empty)))
            {
                mine = Gateway.Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(source)));
            }
            string errMsg = string.Equals(mine, hmac, StringComparison.OrdinalIgnoreCase) ? string.Empty : "交易签名无效";
            return new BuyCallbackResult(r1_Code, r3_Amt, r6_Order, r9_BType, errMsg);
        }
    }
}
