using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Security.Cryptography;

namespace tuan.Web.order.chinabank
{
    /// <summary>
    /// Return page for the chinabank gateway. It checks the MD5 of order number, status, amount and
    /// currency plus the merchant secret against v_md5str, and only then records the payment.
    /// </summary>
    public class Receive : tuanWeb.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected string str;
        protected string v_moneytype;
        protected string v_md5str;
        protected string v_pstatus;
        protected string v_pstring;
        protected string v_pmode;
        protected string remark1;
        protected string remark2;
        protected string v_oid;
        protected string v_amount;
        protected string status_msg;
        private static readonly object logFileLock = new object();

        #region 保存日志信息
        /// <summary>
        /// 保存日志信息
        /// </summary>
        /// <param name="result"></param>
        private void log(string result)
        {

            // The lock object is static, so every request in this process shares it when creating
            // the folder and appending to the day's file.
            lock (logFileLock)
            {
                if (!System.IO.Directory.Exists(Server.MapPath("~/chinabanklog")))
                {
                    System.IO.Directory.CreateDirectory(Server.MapPath("~/chinabanklog"));
                }
            }
            //日志文件按当天日期命名，保证每天记录的文档都是不同的
            string path = Server.MapPath("~/") + "chinabanklog/" + System.DateTime.Now.ToString("yyyyMMdd") + ".config";
            //记录表单提交的全部参数
            StringBuilder strLog = new StringBuilder();
            // Every posted field is written as "&key=value", so each entry starts with "&" and
            // ends with the result text passed in.
            for (int i = 0; i < Request.Form.Count; i++)
            {
                strLog.Append("&" + Request.Form.Keys[i] + "=" + Request.Form[i]);
            }
            //把记录的参数和结果追加到日志文件中
            lock (logFileLock)
            {
                System.IO.File.AppendAllText(path, strLog.ToString() + result);
            }
        }
        #endregion;

        

        #region 页面加载

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string key = ASSystemArr["chinabanksec"];
            v_oid = Request["v_oid"];
            v_pstatus = Request["v_pstatus"];
            v_pstring = Request["v_pstring"];
            v_pmode = Request["v_pmode"];
            v_md5str = Request["v_md5str"];
            v_amount = Request["v_amount"];
            v_moneytype = Request["v_moneytype"];
            remark1 = Request["remark1"];
            remark2 = Request["remark2"];

            //checkmd5
            string basestr = v_oid + v_pstatus + v_amount + v_moneytype + key;
            // The local hash is upper-cased and compared exactly, so a lower-case v_md5str never
            // matches.
            String md5 = Utils.Helper.MD5(basestr).ToUpper();
            if (md5 == v_md5str)
            {
                log("校验成功" + md5 + "\r\n");
                // After a signature match, only status "20" with a non-empty order number and
                // amount updates the order. Any other status renders this page with no redirect.
                if (v_pstatus.Equals("20") && v_oid != null && v_amount != null && v_oid != "" && v_amount != "")
                {
                    Maticsoft.BLL.Order.Updateorder(v_oid, v_amount, "chinabank");
                    // Response.Redirect(url) ends the response here, so nothing after it runs.
                    Response.Redirect(WWWprefix + "order/success.aspx?id=" + v_oid);
                }
            }
            else
            {
                // A failed check is logged with the hash computed here and sent to the success
                // page without an order id.
                log("校验失败" + md5 + "\r\n");
                Response.Redirect(WWWprefix + "order/success.aspx");
            }
            #endregion;
        }
    }
}
