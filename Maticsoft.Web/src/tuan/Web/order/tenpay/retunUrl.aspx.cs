using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
///财付通支付响应回调
namespace tuan.Web.order.tenpay
{
    public partial class retunUrl : tuanWeb.BasePage
    {
        /// <summary>
        /// Checks tenpay's signature with the key from settings row 1. Only a signed response with
        /// pay_result "0" marks the order paid.
        /// </summary>
        protected void getResult()
        {
            system = systems.GetModel(1);
            string key = "";
            if (system != null)
            {
                // Trimmed so surrounding whitespace in the stored key does not change the
                // signature.
                key = system.tenpaysec.Trim();
            }
            global::tenpay.PayResponseHandler resHandler = new global::tenpay.PayResponseHandler(HttpContext.Current);
            
            ///设置密钥
            resHandler.setKey(key);
            if (resHandler.isTenpaySign())
            {
                ///商户号
                string notify_id = resHandler.getParameter("bargainor_id");
                ///财付通订单号
                string transaction_id = resHandler.getParameter("transaction_id");
                ///支付金额
                string total_fee = resHandler.getParameter("total_fee");
                
                //根据编码规则创建对应的日志存放目录
                string path = Server.MapPath("~/tenpaylog");
                // Page_Load has already written this query string through log(), so a signed
                // response is appended to the day's file twice.
                lock (logLocker)
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                string filename = Server.MapPath("~/tenpaylog/" + System.DateTime.Now.ToString("yyyyMMdd") + ".config");
                StringBuilder strb = new StringBuilder();

                for (int i = 0; i < Request.QueryString.Count; i++)
                {
                    strb.Append("&" + Request.QueryString.Keys[i] + "=" + Request.QueryString[i]);
                }
                lock (logLocker)
                {
                    // No line break is added, so entries in a day's file run together and each
                    // starts with "&".
                    System.IO.File.AppendAllText(filename, strb.ToString());
                }

                string pay_result = resHandler.getParameter("pay_result");
                // Only "0" counts as paid; any other value leaves the order untouched.
                if ("0".Equals(pay_result))
                {
                    string partner_id = resHandler.getParameter("sp_billno");
                    string spbilltotal = resHandler.getParameter("total_fee");
                    if(spbilltotal!="")
                    {
                        // total_fee arrives in fen: "1250" / 100 gives "12.5". An empty total_fee
                        // skips the update but still shows the success page.
                        Maticsoft.BLL.Order.Updateorder(partner_id, (System.Convert.ToDecimal(spbilltotal) / 100).ToString(), "tenpay");
                    }
                    resHandler.doShow(WWWprefix + "order/success.aspx?id=" + partner_id);
                }
                else
                {
                    Response.Write("支付失败");
                }
            }
            else
            {
                Response.Write("认证签名失败");
            }
        }

        /// <summary>
        /// 支付返回日志
        /// </summary>
        private void log()
        {
            // Logging errors are swallowed so that getResult still runs.
            try
            {
                //根据编码规则创建对应的日志存放目录
                string path = Server.MapPath("~/tenpaylog");
                lock (logLocker)
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }

                string filename = Server.MapPath("~/tenpaylog/" + System.DateTime.Now.ToString("yyyyMMdd") + ".config");
                StringBuilder strb = new StringBuilder();

                for (int i = 0; i < Request.QueryString.Count; i++)
                {
                    strb.Append("&" + Request.QueryString.Keys[i] + "=" + Request.QueryString[i]);
                }

                lock (logLocker)
                {
                    System.IO.File.AppendAllText(filename, strb.ToString());
                }
            }
            catch
            {
            }
        }
        Maticsoft.Model.Order order = new Maticsoft.Model.Order();
        Maticsoft.BLL.Order orderlist = new Maticsoft.BLL.Order();
        Maticsoft.BLL.Pay paylist = new Maticsoft.BLL.Pay();
        Maticsoft.Model.System system = new Maticsoft.Model.System();
        Maticsoft.BLL.System systems = new Maticsoft.BLL.System();
        Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo userList = new Maticsoft.BLL.UserInfo();
        /// <summary>
        /// Static, so both log paths of this page in this process take the same lock.
        /// </summary>
        private static readonly object logLocker = new object();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The raw query is logged before the signature is checked, so unsigned calls are
            // recorded too.
            log();
            getResult();
        }
    }
}
