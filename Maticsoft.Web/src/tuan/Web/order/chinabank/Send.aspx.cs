using System;
using System.Configuration;
using System.Web;

namespace tuan.Web.order.chinabank
{
    /// <summary>
    /// 网银在线支付请求：取交易单号的应付金额，用后台设置的商户编号和密钥签名(v_md5info)后转到网银在线网关，
    /// 支付结果回到 Receive.aspx。网关地址取 appSettings["ChinabankGateway"]，未配置时为本机无人应答的地址
    /// </summary>
    public class Send : tuanWeb.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string v_oid = Utils.Helper.GetString(Request.Form["v_oid"], string.Empty);
            // With no order number or no site settings the page renders without redirecting.
            if (v_oid.Length == 0 || ASSystem == null)
            {
                return;
            }
            string v_amount = Request.Form["v_amount"];
            // When GetPayType is true, the order's own price replaces the posted amount, formatted
            // with two decimals, e.g. 12.5 becomes "12.50".
            if (Maticsoft.BLL.Order.GetPayType(v_oid))
            {
                v_amount = Maticsoft.BLL.Order.GetPayPrice(v_oid).ToString("0.00");
            }
            string v_mid = ASSystem.chinabankmid;
            string v_url = WWWprefix + "order/chinabank/Receive.aspx";
            // Signed text order: amount, "CNY", order number, merchant id, return URL, secret. The
            // amount and the order number must be exactly what goes into the query string.
            string v_md5info = Utils.Helper.MD5(v_amount + "CNY" + v_oid + v_mid + v_url + ASSystem.chinabanksec).ToUpper();
            Response.Redirect((ConfigurationManager.AppSettings["ChinabankGateway"] ?? "http://127.0.0.1:9/PayGate")
                + "?v_mid=" + HttpUtility.UrlEncode(v_mid) + "&v_oid=" + HttpUtility.UrlEncode(v_oid) + "&v_amount=" + v_amount
                + "&v_moneytype=CNY&v_url=" + HttpUtility.UrlEncode(v_url) + "&v_md5info=" + v_md5info);
        }
    }
}
