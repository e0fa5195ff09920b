using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using tuanWeb;
using Utils;

namespace tuan.Web.WebPage
{
    public partial class logistic_citys :SystemBBasePage
    {
        protected string html = string.Empty;

        /// <summary>
        /// 增加(表单 pid、name)或删除(?del=，连同下级)配送区域，在权限检查之后，然后回到本页
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string name = Helper.GetString(Request.Form["name"], string.Empty).Trim();
            int del = Helper.GetInt(Request.QueryString["del"], 0);
            using (tuanDataBase db = new tuanDataBase(false))
            {
                if (name.Length > 0)
                {
                    DBHelper.FareCitys_Add(db, Helper.GetInt(Request.Form["pid"], 0), name);
                }
                if (del > 0)
                {
                    DBHelper.FareCitys_Del(db, del);
                }
            }
            // Redirecting to the bare path after a change drops both the del query and the posted
            // form, so a refresh does not repeat the add or the delete.
            if (name.Length > 0 || del > 0)
            {
                Response.Redirect(Request.Url.AbsolutePath);
                Response.End();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
           HeaderControl1.Select = "fuwu";
           logistics1.SetType(2);
           // The city tree is rendered by the ajax page, starting from the top level (pid=0).
           html = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/logistic_citys.aspx?pid=0");
        }
    }
}
