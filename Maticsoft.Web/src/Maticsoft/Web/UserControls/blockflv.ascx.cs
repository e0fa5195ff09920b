using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utils;
using tuanWeb;
namespace Maticsoft.Web.UserControls
{
    public partial class blockflv : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
        /// <summary>
        /// Stores the team for the markup to read; until this is called, team stays null.
        /// </summary>
        public void UpdateView(Maticsoft.Model.Team _team)
        {
            this.team = _team;
        }
        protected Maticsoft.Model.Team team = null;
    }
}
