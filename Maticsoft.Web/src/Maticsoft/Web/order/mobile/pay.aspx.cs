using System;
using System.Collections.Specialized;
using System.Web.UI.HtmlControls;
using com.cyvilor.iposm.net;

namespace Maticsoft.Web.order.mobile
{
    /// <summary>
    /// 中国移动手机支付请求：用交易单号的应付金额向支付平台申请支付会话(请求由 com.cyvilor.iposm.net 用商户密钥签名)，
    /// 再把用户转到平台的支付页面；平台不应答或应答签名不对时显示原因
    /// </summary>
    public class pay : tuanWeb.FBasePage
    {
        protected HtmlForm form1;
        protected string message = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string orderId = Utils.Helper.GetString(Request.Form["orderId"], string.Empty);
            // Without an order id or a signed-in user, the page renders without requesting a
            // payment session.
            if (orderId.Length == 0 || AsUser == null)
            {
                return;
            }
            NameValueCollection _system = new SystemConfig().GetSystem();
            MerchantTokenPayReq req = new MerchantTokenPayReq();
            req.orderId = orderId;
            // If GetPayType is true, the amount is the stored pay price. Otherwise it is the
            // posted "amount" converted to a number.
            req.amount = Convert.ToDouble(Maticsoft.BLL.Order.GetPayType(orderId) ? Maticsoft.BLL.Order.GetPayPrice(orderId) : Convert.ToDecimal(Request.Form["amount"]));
            // The order date is 14 digits in local time, yyyyMMddHHmmss.
            req.orderDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            req.productId = _system["chinamobil_id"];
            req.productDesc = _system["chinamobil_desc"];
            req.productName = Request.Form["productName"];
            // Callback and notify addresses are built from the site prefix, so both pages must
            // exist under order/mobile.
            req.callbackUrl = WWWprefix + "order/mobile/callback.aspx";
            req.notifyUrl = WWWprefix + "order/mobile/notify.aspx";
            req.ipAddress = Request.UserHostAddress;
            req.notifyEmail = AsUser.Email;
            req.notifyMobile = AsUser.Mobile;
            MerchantTokenPayRes res;
            try
            {
                res = CyviLorTransEngine.tokenPay(req);
            }
            catch (Exception ex)
            {
                // On failure the exception text is kept for the page to show, and no redirect
                // happens.
                message = ex.Message;
                return;
            }
            Response.Redirect(GlobalParam.getInstance().webUrl + "?SESSIONID=" + res.sessionid);
        }
    }
}
