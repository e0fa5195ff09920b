using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.order.mobile
{
    /// <summary>
    /// 移动充值异步返回
    /// </summary>
    public partial class notify : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by all requests so that daily log appends do not interleave.
        /// </summary>
        private static readonly object logLock = new object();

        /// <summary>
        /// 记录异步回调的请求参数，支付成功时更新订单。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                //添加日志
                string logpath = Server.MapPath("~/chinamobilepaylog");
                
                lock (logLock)
                {
                    if (!System.IO.Directory.Exists(logpath))
                    {
                        System.IO.Directory.CreateDirectory(logpath);
                    }
                }
                string logfile=Server.MapPath("~/chinamobilepaylog/"+System.DateTime.Now.ToString("yyyyMMdd")+".config");


                System.Text.StringBuilder sbReqStr = new System.Text.StringBuilder();

                // Only the query string is logged, while parsing below reads Request.Params, which
                // also covers form, cookie and server values.
                for (int i = 0; i < Request.QueryString.Count; i++)
                {
                    sbReqStr.Append("&" + Request.QueryString.Keys[i] + "=" + Request.QueryString[i]);
                }
                lock (logLock)
                {
                    System.IO.File.AppendAllText(logfile, sbReqStr.ToString());
                }



                //发送方返回的NameValueCollection实例。
                System.Collections.Specialized.NameValueCollection nvc = Request.Params;
                com.cyvilor.iposm.net.MerchantPayResult merchantPayResult = null;
                try
                {
                    merchantPayResult = com.cyvilor.iposm.net.CyviLorTransEngine.payResult(nvc);

                    // The order is updated only on "SUCCESS" with a non-empty order id. Other
                    // results leave just the request line in the log.
                    if (merchantPayResult.status == "SUCCESS" && merchantPayResult.orderId.Length>0)
                    {
                        //收款成功,发货
                        Maticsoft.BLL.Order.Updateorder(merchantPayResult.orderId, merchantPayResult.amount.ToString(), "chinamobilepay");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from parsing or the update is appended to the same day's log,
                    // and the page still renders normally.
                    lock (logLock)
                    {
                        System.IO.File.AppendAllText(logfile, "&error=" + ex.ToString());
                    }
                }
            }
        }
    }
}
