using System;
using System.Web;
using System.Web.UI;
using tuanWeb;
namespace Maticsoft.Web.UserControls
{
    /// <summary>
    /// 项目答疑侧栏
    /// </summary>
    public partial class blockask : BaseUserControl
    {
        protected Maticsoft.Model.Team team = null;
        protected bool showask = false;

        /// <summary>
        /// Only stores both values for the markup to read when it renders, so it must be called
        /// before render.
        /// </summary>
        public void UpdateView(Maticsoft.Model.Team _team, bool _showask)
        {
            this.team = _team;
            this.showask = _showask;
        }
    }
}
