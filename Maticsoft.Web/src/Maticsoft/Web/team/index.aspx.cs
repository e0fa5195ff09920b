using System;
using System.Data;
using System.Text;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// 往期团购：当前城市已结束的团购，按结束时间倒序，每页8条
    /// </summary>
    public partial class index
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }

        private void initPage()
        {
            strTitle = "往期团购";
            // This uses the database clock, and the comparison is strict. A team whose End_time is
            // exactly now is not yet counted as past.
            string filter = " End_time < getdate() ";
            if (CurrentCity != null)
            {
                filter += " and City_id=" + CurrentCity.Id;
            }
            int totalCount;
            DataSet ds = DbHelperSQL.Page(8, pager.CurrentPageIndex, "Team", filter, " End_time desc", "*", out totalCount);
            StringBuilder sb = new StringBuilder();
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // state is a page field that is overwritten for each row in turn.
                    state = GetTeamStateName(GetState(row));
                    sb.Append("<li><p class=\"time\">" + Convert.ToDateTime(row["End_time"]).ToString("yyyy-MM-dd") + "</p>");
                    sb.Append("<h4><a href=\"/team.aspx?id=" + row["Id"] + "\" target=\"_blank\">" + row["Title"] + "</a></h4>");
                    sb.Append("<p class=\"total\"><strong class=\"count\">" + row["Now_number"] + "</strong>人购买，" + state + "</p>");
                    sb.Append("<p class=\"price\">原价：" + ASSystem.Currency + GetMoney(row["Market_price"]) + " 现价：" + ASSystem.Currency + GetMoney(row["Team_price"]) + "</p></li>");
                }
            }
            ltTeam.Text = sb.ToString();
            pager.RecordCount = totalCount;
            // result reflects every ended team in the filter across all pages, not only the rows
            // shown on this page.
            result = totalCount > 0;
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            initPage();
        }
    }
}
