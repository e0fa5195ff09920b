using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using System.Text;
using Utils;
using Maticsoft.Web;
using tuanWeb;
namespace Maticsoft.Web.WebPage
{
    public partial class SheZhi_api : FBasePage
    {
        /// <summary>
        /// 插入APi
        /// </summary>
        public void Addapi()
        {
            // GetFileName keeps only the last path segment, so the file is written directly under
            // /apitemplate/.
            string apiname = System.IO.Path.GetFileName(txtapi.Text);
            string apicontent = txtcontent.Text;

            // false overwrites any existing file; the file is created or truncated even when the
            // content is blank, which leaves it empty.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(HttpContext.Current.Server.MapPath("/apitemplate/" + apiname + ".htm"), false, System.Text.Encoding.UTF8))
            {
                if (apicontent.Trim() != "")
                {
                    sw.Write(apicontent);
                }
            }
            SetSuccess("api接口生成成功");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Triggered by the posted value of the submit button rather than by a server-side
            // click event.
            if (Request["commit"] == "提交")
            {
                Addapi();
            }
        }
    }
}
