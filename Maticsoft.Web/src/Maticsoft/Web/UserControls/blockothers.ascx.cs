using System;
using System.Data;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Maticsoft.Web;
using Utils;
using tuanWeb;

namespace Maticsoft.Web.UserControls
{
    public partial class blockothers : BaseUserControl
    {
        private NameValueCollection _system = new NameValueCollection();
        protected int i = 1;

        protected List<Maticsoft.Model.Team> otherteams = new List<Model.Team>();
        SystemConfig sysmodel = new SystemConfig();
        protected Model.System system = new Model.System();
        protected BLL.System systemlist = new BLL.System();
        protected bool display;
        protected string Currency;

        public void celanTitle()
        {
            _system = sysmodel.GetSystem();
            if (_system != null)
            {
                // display is true only when displayTitle is exactly "1". If GetSystem returns
                // null, display keeps its default of false.
                if (_system["displayTitle"] == "1")
                {
                    display = true;
                }
                else
                {
                    display = false;
                }
            }
        }
        public void getCurrency()
        {
            system = systemlist.GetModel(1);
            // With no system record 1, or an empty Currency, the symbol falls back to ￥.
            if (system != null && system.Currency != "")
            {
                Currency = system.Currency;
            }
            else
            {
                Currency = "￥";
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            celanTitle();
            getCurrency();
        }
        /// <summary>
        /// Not called from OnLoad, so the host page must call it before rendering, or otherteams
        /// stays empty.
        /// </summary>
        public void UpdateView(int teamid)
        {
            int n = 0;
            if (this.ASSystem != null)
            {
                n = this.ASSystem.Sideteam;
                // A Sideteam of 0, or no ASSystem at all, skips the query and leaves otherteams
                // empty.
                if (n != 0)
                {
                    string sqlWhere = " 1=1  ";
                    sqlWhere += " and Team_type='normal' and id<>" + teamid + " and Begin_time<='" + DateTime.Now.ToString() + "' and end_time>='" + DateTime.Now.ToString() + "'";
                    // Returns at most Sideteam running normal teams other than teamid, highest
                    // sort_order first, then lowest id. With Sideteam 5 that is up to five teams.
                    DataTable dt = DbHelperSQL.SelectByFilter("*", "", "", "(select top " + n + " * from team where " + sqlWhere + " order by  sort_order desc,id asc ) as t1");

                    otherteams = new BLL.Team().DataTableToList(dt);
                }
            }
        }
       
    }
}
