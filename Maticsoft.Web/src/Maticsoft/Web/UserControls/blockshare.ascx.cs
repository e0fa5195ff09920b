using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using System.Collections.Specialized;
using System.Text;
using tuanWeb;

namespace Maticsoft.Web.UserControls
{
    public class blockshare : BaseUserControl
    {
        protected Literal Literal1;
        protected string headoflogo1 = string.Empty;
        protected string headoflogo2 = string.Empty;
        protected NameValueCollection myteam=new NameValueCollection();
        protected Maticsoft.Model.Team t = null;
        protected string shareall=string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            headoflogo1 = "http://www.dealsite.example/upfile/img/logo11.png";
            headoflogo2 = "http://www.dealsite.example/upfile/img/logo22.png";
            base.OnLoad(e);

            // Built from the team last passed to UpdateView; before any such call the field is
            // still null.
            myteam = Helper.GetObjectProtery(t);
            StringBuilder sb = new StringBuilder();

        }

        /// <summary>
        /// Stores the team and rebuilds the property collection at once, so it is current even if
        /// OnLoad already ran.
        /// </summary>
        public void UpdateView(Maticsoft.Model.Team team)
        {

            t = team;

            myteam = Helper.GetObjectProtery(team);

        }
    }
}
