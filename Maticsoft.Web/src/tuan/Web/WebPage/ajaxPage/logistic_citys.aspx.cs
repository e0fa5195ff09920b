using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Maticsoft.DBUtility;

namespace tuan.Web.WebPage.ajaxPage
{
    public partial class logistic_citys : tuanWeb.BBasepage
    {
        protected int pid = 0;
        protected DataTable table = new DataTable();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);           
            pid = Utils.Helper.GetInt(Request["pid"],0);
            // cid is the sum of child ids, so 0 means the city has no children. A missing pid
            // defaults to 0.
            table = DbHelperSQL.SelectByFilter("*", string.Empty, "id asc", "(select id,pid,name,isnull(SUM(cid),0) as cid from (select t.*,farecitys.id as cid from farecitys as t  left join farecitys on(t.id=farecitys.pid) where t.pid=" + pid + ")t group by id,pid,name)t");
        }
    }
}
