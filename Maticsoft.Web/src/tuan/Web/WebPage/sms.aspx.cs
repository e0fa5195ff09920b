using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace tuan.Web.WebPage
{
    public class tuan_sms : tuanWeb.BBasepage
    {
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected tuan.Web.WebPage.UserControls.Tongji_tuan Tongji1;
        protected int assmsuser = 0;
        protected string assmspoint = "";
        protected string html = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Any exception here is swallowed, which leaves html empty, so the page renders
            // without the frame.
            try
            {
               
                tuan.Web.tuanSMS.parametersOperate smsp = new tuanSMS.parametersOperate();
                // html holds a script that writes a 970 by 700 iframe. The page must emit it
                // unencoded for the script to run.
                html = "<SCRIPT Language=\"JavaScript\"> document.write(\"<iframe  src=http://sms.lituosms.com width=970 height=700 ></iframe>\");</SCRIPT>";
               
            }
            catch
            {

            }
        }
    }
}
