using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using System.Text;
using System.IO;
using Maticsoft.Model;
using Utils;
using com.yeepay.bank;
namespace Maticsoft.Web.order.yeepay
{
    public partial class callback : tuanWeb.FBasePage
    {
        protected HtmlForm form1;
        /// <summary>
        /// Two separate static locks shared by all requests: this one guards creating the log
        /// folder, objlock guards appending to the day's log file.
        /// </summary>
        static readonly object o = new object();
        static readonly object objlock = new object();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string partner = string.Empty;
            string key = string.Empty;
            string filepath = Server.MapPath("~/yeepaylog");

            lock (o)
            {
                if (!Directory.Exists(filepath))
                {
                    Directory.CreateDirectory(filepath);
                }
            }
            // One log file per calendar day, named by the day as yyyyMMdd with a .config
            // extension.
            string filename = Server.MapPath("~/yeepaylog/" + DateTime.Now.ToString("yyyyMMdd") + ".config");
            StringBuilder build = new StringBuilder();
            for (int i = 0; i < Request.QueryString.Count; i++)
            {
                // Each query pair is written with a leading "&" and no line break, so a day's
                // requests run together in one continuous line.
                build.Append("&" + Request.QueryString.Keys[i] + "=" + Request.QueryString[i]);
            }
            // Serializes appends so that callbacks arriving at the same time do not write into the
            // file together.
            lock (objlock)
            {
                File.AppendAllText(filename, build.ToString());
            }
            if (ASSystem != null)
            {
                partner = ASSystem.yeepaymid;
                key = ASSystem.yeepaysec;
            }
            if (!IsPostBack)
            {
                // Signature check over the returned r0 to r9 fields and hmac, using the merchant
                // key from system settings.
                BuyCallbackResult b = Buy.VerifyCallback(
                FormatQueryString.GetQueryString("p1_MerId"),
                 FormatQueryString.GetQueryString("r0_Cmd"),
                 FormatQueryString.GetQueryString("r1_Code"),
                 FormatQueryString.GetQueryString("r2_TrxId"),
                 FormatQueryString.GetQueryString("r3_Amt"),
                 FormatQueryString.GetQueryString("r4_Cur"),
                 FormatQueryString.GetQueryString("r5_Pid"),
                   FormatQueryString.GetQueryString("r6_Order"),
                    FormatQueryString.GetQueryString("r7_Uid"),
                     FormatQueryString.GetQueryString("r8_MP"),
                      FormatQueryString.GetQueryString("r9_BType"),
                       FormatQueryString.GetQueryString("rp_PayDate"),
                       FormatQueryString.GetQueryString("hmac"), key);
                // An empty ErrMsg means the signature check passed; anything else is reported as
                // an invalid signature.
                if (string.IsNullOrEmpty(b.ErrMsg))
                {
                    if (b.R1_Code == "1")
                    {
                        // Runs for every verified success, whether it arrived as a browser return
                        // or a server notice, so the same order can be updated more than once.
                        Maticsoft.BLL.Order.Updateorder(b.R6_Order, b.R3_Amt, "yeepay");
                        if (b.R9_BType == "1")
                        {

                            Response.Redirect("~/order/success.aspx?id=" + b.R6_Order);
                            Response.End();
                        }
                        else if (b.R9_BType == "2")
                        {
                            // Type "2" is a server-to-server notice. Clear drops any page output
                            // so the body is exactly SUCCESS. Types other than 1 and 2 get no
                            // reply beyond the page.
                            Response.Clear();
                            Response.Write("SUCCESS");
                            Response.End();
                        }
                    }
                    else
                    {
                        Response.Write("支付失败!");
                    }
                }
                else
                {
                    Response.Write("交易签名无效!");
                }

            }
        }
    }
}
