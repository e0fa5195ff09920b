using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Wuqi.Webdiyer;
using Utils;

namespace tuan.Web.ajax
{
    public class fare_template : tuanWeb.BBasepage
    {
        protected string asaction = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            asaction = Helper.GetString(Request["action"], string.Empty);
            if (asaction == "add")
            {
                string pagehtml = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/fare_template.aspx");
                Response.Clear();
                Response.Write(WebSiteHelper.GetJson(pagehtml, "dialog"));
                Response.End();
            }
            else if (asaction == "addsave")
            {
                string name = Helper.GetString(Request["name"], string.Empty);
                string value = Helper.GetString(Request["value"], string.Empty);
                using (tuanDataBase dataBase = new tuanDataBase(false))
                {
                    DBHelper.FareTemplate_add(dataBase, name, value);
                }
            }
            else if (asaction == "edit")
            {
                int id = Helper.GetInt(Request["id"], 0);
                if (id > 0)
                {
                    string pagehtml = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/fare_template.aspx?id=" + id);
                    Response.Clear();
                    Response.Write(WebSiteHelper.GetJson(pagehtml, "dialog"));
                    Response.End();
                }
            }
            else if (asaction == "editsave")
            {
                int id = Helper.GetInt(Request["id"], 0);
                string name = Helper.GetString(Request["name"], string.Empty);
                string value = Helper.GetString(Request["value"], string.Empty);
                using (tuanDataBase dataBase = new tuanDataBase(false))
                {
                    DBHelper.FareTemplate_edit(dataBase, id, name, value);
                }
            }
        }
    }
}
