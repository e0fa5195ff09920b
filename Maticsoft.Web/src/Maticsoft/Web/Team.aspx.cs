using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using tuanWeb;

namespace Maticsoft.Web
{
    public partial class Team : tuanWeb.FBasePage
    {
        protected string output = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Zero or negative ids, or an id with no team, leave output empty, so the page renders
            // nothing.
            int id = Utils.Helper.GetInt(Request["id"], 0);

            if (id > 0)
            {
                Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(id);

                if (team != null)
                {
                    // Team_type picks the view page; any type other than "normal" or "seconds"
                    // gets the goods view.
                    if (team.Team_type == "normal")
                    {
                        output = Utils.WebSiteHelper.LoadPageString("~/UserControls/team_view.aspx?id=" + team.Id);
                    }
                    else if (team.Team_type == "seconds")
                    {
                        output = Utils.WebSiteHelper.LoadPageString("~/UserControls/team_view_seconds.aspx?id=" + team.Id);
                    }
                    else
                    {
                        output = Utils.WebSiteHelper.LoadPageString("~/UserControls/team_view_goods.aspx?id=" + team.Id);
                    }
                }
            }
        }
    }
}
