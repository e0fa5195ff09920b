using System;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Specialized;
using tuanWeb;


namespace Maticsoft.Web.order.alipay
{
    public class returnurl : FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.HiddenField hidorderid;

        protected string url = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SystemConfig sysbll = new SystemConfig();
            NameValueCollection _system = new NameValueCollection();
            _system = sysbll.GetSystem();
            string out_trade_no = Request["out_trade_no"]; //获取支付宝传过来的订单号
            string payid = Request["trade_no"];//获取交易号
            // A link to the confirm-receipt page is set only when the manual secured-transaction
            // setting is "1" and the buyer has not yet confirmed goods. Every other return is
            // redirected to the success page for the order number.
            if (_system["alipay_Manual_SecuredTransactions"] == "1" && Request["trade_status"] == "WAIT_BUYER_CONFIRM_GOODS")
            {
                url = "https://lab.alipay.com/consume/queryTradeDetail.htm?tradeNo=" + payid;//跳转到确认收货页面
            }
            else
            {
                Response.Redirect("~/order/success.aspx?id=" + out_trade_no);
                // Response.End stops the request here, so nothing after the redirect runs.
                Response.End();
            }

        }
    }
}
