using Maticsoft.DBUtility;
using System;
using System.Data;
using System.Linq;
using tuanWeb;
using Utils;


namespace tuan.Web.WebPage.ajaxPage
{
    public partial class logistic_nocitys : tuanWeb.BBasepage
    {
        protected int pid = 0;
        protected int expressid = 0;
        protected DataTable table = new DataTable();
        protected string expressids = string.Empty;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pid = Helper.GetInt(Request["pid"], 0);
            expressid = Helper.GetInt(Request["expressid"], 0);

            // For each child of pid, cid is the sum of its own children's ids, or 0 when it has
            // none, so a nonzero cid marks a city with sub-cities.
            table = DbHelperSQL.SelectByFilter("*", string.Empty, "id asc"
                    , "(select id,pid,name,isnull(SUM(cid),0) as cid from (select t.*,farecitys.id as cid from farecitys as t " +
                    " left join farecitys on(t.id=farecitys.pid) where t.pid=" + pid + ")t group by id,pid,name)t");

            DataTable expresscitys=  DbHelperSQL.SelectByFilter("*", "expressid=" + expressid, "id asc", "expressnocitys");

            // Only the first matching row is used; with none, expressids stays empty.
            if (expresscitys.Rows.Count > 0)
            {
                expressids = expresscitys.Rows[0]["nocitys"].ToString();
            }

            // Wrapping in commas lets a lookup match ",id," exactly, so 1 does not match inside
            // 12. An empty list becomes ",,".
            expressids = "," + expressids + ",";
        }
    }
}
