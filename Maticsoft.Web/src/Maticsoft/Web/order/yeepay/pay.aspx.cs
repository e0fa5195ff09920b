using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.order.yeepay
{
    /// <summary>
    /// 易宝支付请求：取交易单号的应付金额，用后台设置的商户编号和密钥签名(hmac)后转到易宝网关，
    /// 支付结果回到 callback.aspx。网关地址取 appSettings["YeepayGateway"]，未配置时为本机无人应答的地址
    /// </summary>
    public class pay : tuanWeb.FBasePage
    {
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string p2_Order = Utils.Helper.GetString(Request.Form["p2_Order"], string.Empty);
            // Without an order number or system settings the page renders normally and does not
            // redirect.
            if (p2_Order.Length == 0 || ASSystem == null)
            {
                return;
            }
            string p3_Amt = Request.Form["p3_Amt"];
            // When GetPayType is true, the amount comes from the stored order price with two
            // decimals (12.5 becomes "12.50"). Otherwise the posted p3_Amt is used unchanged.
            if (Maticsoft.BLL.Order.GetPayType(p2_Order))
            {
                p3_Amt = Maticsoft.BLL.Order.GetPayPrice(p2_Order).ToString("0.00");
            }
            // names and values are parallel arrays. Their order is also the order in which values
            // are joined for the hmac, so reordering changes the signature.
            string[] names = { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_Cur", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "p9_SAF", "pa_MP", "pd_FrpId", "pr_NeedResponse" };
            string[] values = { "Buy", ASSystem.yeepaymid, p2_Order, p3_Amt, "CNY", Request.Form["p5_Pid"], Request.Form["p6_Pcat"], Request.Form["p7_Pdesc"],
                WWWprefix + "order/yeepay/callback.aspx", "0", string.Empty, Request.Form["pd_FrpId"], "1" };
            StringBuilder url = new StringBuilder(ConfigurationManager.AppSettings["YeepayGateway"] ?? "http://127.0.0.1:9/app-merchant-proxy/node");
            for (int i = 0; i < names.Length; i++)
            {
                // The query carries URL-encoded values, but the hmac below is computed over the
                // raw values joined with no separator. A null value counts as empty in both.
                url.Append(i == 0 ? "?" : "&").Append(names[i]).Append("=").Append(HttpUtility.UrlEncode(values[i] ?? string.Empty));
            }
            using (HMACMD5 hmac = new HMACMD5(Encoding.UTF8.GetBytes(ASSystem.yeepaysec ?? string.Empty)))
            {
                // Lowercase hex without dashes: 32 characters for an MD5 digest.
                url.Append("&hmac=").Append(BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(values)))).Replace("-", string.Empty).ToLower());
            }
            Response.Redirect(url.ToString());
        }
    }
}
