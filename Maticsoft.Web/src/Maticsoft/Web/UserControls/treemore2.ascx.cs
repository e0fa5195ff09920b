using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using tuanWeb;
using System.Collections.Generic;
using System.Collections.Specialized;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.UserControls
{
    public partial class treemore2 : FBasePage
    {
        public tuanWeb.BaseUserControl baseuser = new tuanWeb.BaseUserControl();
        protected bool buy = true;
        protected int buycount = 0;
        protected string buyurl = string.Empty;
        protected Maticsoft.Model.Team CurrentTeam = null;
        protected long curtimefix = 0L;
        private string detail = "";
        protected int detailcount = 0;
        protected long difftimefix = 0L;
        protected int imageindex = 2;
        protected int offset = 0;
        protected NameValueCollection order = new NameValueCollection();
        protected int ordercount = 0;
        public List<Maticsoft.Model.Team> otherteams = new List<Maticsoft.Model.Team>();
        protected bool over = false;
        protected DateTime overtime = DateTime.Now;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected NameValueCollection partner = new NameValueCollection();
        protected int size = 0;
        public int sortorder = 0;
        protected TeamState state = TeamState.none;
        public string strtitle = "";
        protected NameValueCollection team = new NameValueCollection();
        protected int teamid = 0;
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        protected string teamstatestring = string.Empty;
        protected int twoline = 0;
        protected NameValueCollection user = new NameValueCollection();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();

        /// <summary>
        /// Writes state, over and overtime on the page as well as returning over. successnobuy does
        /// not count as over here.
        /// </summary>
        public bool isover(Maticsoft.Model.Team model)
        {
            state = GetState(model);
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                overtime = model.End_time;
            }
            return over;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateView();
        }

        /// <summary>
        /// Maps Team_type to a title. Values other than seconds, goods and normal give an empty
        /// string.
        /// </summary>
        public string type(Maticsoft.Model.Team model)
        {
            string typestring = "";
            if (model.Team_type == "seconds")
            {
                typestring = "今日秒杀";
            }
            if (model.Team_type == "goods")
            {
                typestring = "今日热销";
            }
            if (model.Team_type == "normal")
            {
                typestring = "今日团购";
            }
            return typestring;
        }

        /// <summary>
        /// A Sideteam of 0 means a default of 10. Once ASSystem is set, the num != 0 branch is
        /// therefore always taken.
        /// </summary>
        public void UpdateView()
        {
            int num = 0;
            if (ASSystem != null)
            {
                num = ASSystem.Sideteam;
                if (num == 0)
                {
                    num = 10;
                }
                if (num != 0)
                {
                    string strTeam = " 1=1  ";
                    // The normal-type and city filters are applied only when CurrentCity is set.
                    // Without a city, running teams of every type are listed.
                    if (CurrentCity != null)
                        strTeam += " and Team_type='normal' and (City_id=" + CurrentCity.Id + " or city_id=0)";

                    
                    // Keeps only running teams: Begin_time has passed and end_time has not. Both
                    // are compared against the server's current time as text.
                    strTeam += " and Begin_time<='" + DateTime.Now.ToString() + "' and end_time>='" + DateTime.Now.ToString() + "' ";
                   
                    
                    // The inner query takes the top num rows. The outer query re-sorts with the
                    // same order, so row 0 is the highest-ranked team.
                    DataTable dTable = DbHelperSQL.SelectByFilter("*", "", "sort_order desc,Begin_time desc,id desc", "(select top "+num+" * from team where " + strTeam + " order by  sort_order desc,Begin_time desc,id desc ) as t1");
                    // Stores the top-ranked running team's id in the session, and only when at
                    // least one row came back.
                    if (dTable.Rows.Count > 0)
                        Session["teamid"] = dTable.Rows[0]["Id"].ToString();
                    otherteams = new Maticsoft.BLL.Team().DataTableToList(dTable);
                    // blockask gets the base page's current team, not a listed one, with the ask
                    // section shown.
                    if (base.CurrentTeam != null)
                    {
                        blockask1.UpdateView(base.CurrentTeam, true);
                    }
                }
            }
        }

    }

}
