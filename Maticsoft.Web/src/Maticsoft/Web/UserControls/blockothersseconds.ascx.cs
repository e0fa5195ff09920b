using System;
using System.Collections.Generic;
using System.Web;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using System.Data;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public class blockothersseconds : tuanWeb.BaseUserControl
    {
        protected int i = 1;
        protected List<Maticsoft.Model.Team> otherteams = new List<Maticsoft.Model.Team>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// Fills otherteams with up to ASSystem.Sideteam running 'seconds' teams other than teamid.
        /// If ASSystem is null or Sideteam is 0, no query runs and the list keeps its previous
        /// contents, which start out empty.
        /// </summary>
        public void UpdateView(int teamid)
        {
            int left = 0;
            if (ASSystem != null)
            {
                left = ASSystem.Sideteam;
            }
            if (left != 0)
            {
                string filter0 = " 1=1  ";

                // Max_number 0 means no cap. Otherwise a team shows only while Now_number is below
                // Max_number.
                string where = filter0 + @" and Team_type='seconds'
                                            and id<>" + teamid + @"
                                            and Begin_time<='" + DateTime.Now + @"'
                                            and end_time>='" + DateTime.Now + @"'
                                            and((Max_number>0 and Now_number<Max_number) or(Max_number=0))";
                string fld = "*";
                string filter = "";
                string order = "";
                // Keeps the highest sort_order first, with ties broken by lowest id.
                string strWhere = "(select top " + left + " * from team where " + where + " order by  sort_order desc,id asc ) as t1";
                DataTable dt = DbHelperSQL.SelectByFilter(fld, filter, order, strWhere);
                otherteams = new Maticsoft.BLL.Team().DataTableToList(dt);
            }
        }
    }
}
