using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.Template
{
    public partial class mail_subscribe_team : tuanWeb.FBasePage
    {
        protected NameValueCollection team = new NameValueCollection();
        protected NameValueCollection partner = new NameValueCollection();
        protected NameValueCollection mail = new NameValueCollection();
        protected NameValueCollection city = new NameValueCollection();
        /// <summary>
        /// Fixed when the page object is created, in yyyy-MM-dd form, for use by the template.
        /// </summary>
        protected string today=DateTime.Now.ToString("yyyy-MM-dd");

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both ids are optional. A missing or zero id leaves the matching collections empty.
            int mailid = Helper.GetInt(Request["mailid"], 0);
            int teamid = Helper.GetInt(Request["teamid"], 0);
            if (mailid > 0)
            {
                Maticsoft.Model.Mailer mail_model = new Maticsoft.BLL.Mailer().GetModel(mailid);
                if (mail_model != null) this.mail = Helper.GetObjectProtery(mail_model);
                // City data is loaded only when the mailer has a city.
                if (mail_model != null && mail_model.City_id > 0)
                {
                    Maticsoft.Model.Category city_model = new Maticsoft.BLL.Category().GetModel(mail_model.City_id);
                    this.city = Helper.GetObjectProtery(city_model);
                }
            }
            if (teamid > 0)
            {
                Maticsoft.Model.Team team_model = new Maticsoft.BLL.Team().GetModel(teamid);
                if (team_model != null) this.team = Helper.GetObjectProtery(team_model);
                // Partner data is loaded only when the team has a partner.
                if (team_model != null && team_model.Partner_id > 0)
                {
                    Maticsoft.Model.Partner partner_model = new Maticsoft.BLL.Partner().GetModel(team_model.Partner_id);
                    this.partner = Helper.GetObjectProtery(partner_model);
                }
            }
        }
    }
}
