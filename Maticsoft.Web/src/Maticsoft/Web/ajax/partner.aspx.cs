using System;
using tuanWeb;
using Utils;

namespace Maticsoft.Web.ajax
{
    /// <summary>
    /// 商户后台的ajax请求：action=teamdetail 显示本商户项目的明细
    /// </summary>
    public class partner : BasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string action = Helper.GetString(Request["action"], string.Empty);
            int id = Helper.GetInt(Request["id"], 0);
            int partnerid = Helper.GetInt(GetCookie("partnerid"), 0);

            if (partnerid == 0)
            {
                Response.Write(WebSiteHelper.GetJson("您还没有登录或登录超时，请重新登录！", "alert"));
                return;
            }
            if ("teamdetail" == action)
            {
                Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(id);
                if (team == null || team.Partner_id != partnerid)
                {
                    Response.Write(WebSiteHelper.GetJson("该项目不存在！", "alert"));
                    return;
                }
                string str = WebSiteHelper.LoadPageString("~/ajaxPage/manage_ajax_dialog_teamdetail.aspx?id=" + id);
                Response.Write(WebSiteHelper.GetJson(str, "dialog"));
            }
        }
    }
}
