using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Utils;
using tuanWeb;


namespace tuan.Web.WebPage.ajaxPage
{
    public partial class fare_template : BBasepage
    {
        protected int id = 0;
        protected string citys = string.Empty;
        protected string name = string.Empty;
        protected bool isedit = false;
        protected string jsondata = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            id = Helper.GetInt(Request["id"],0);

            DataTable dt = new DataTable();

            using (tuanDataBase td = new tuanDataBase(false))
            {
                 // Only top-level cities, those with pid 0, are listed, in id order.
                 dt = td.SqlExecDatatable("select id,name from farecitys where pid=0 order by id asc");

                 if (id > 0)
                 {
                     Utils.DataRowObject drw = td.SqlExecDataRow("select * from faretemplate where id=" + id);
                     // isedit is set only when the template exists; an unknown id renders as a new
                     // template.
                     if (drw != null)
                     {
                         isedit = true;
                         jsondata = drw["value"];
                         name = drw["name"];
                     }
                 }
            }   
            

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                // Each name gets a leading comma, e.g. rows A and B give ",A,B".
                citys += ","+dr["name"];
            }

            if (citys.Length > 0)
            {
                // Drops the leading comma, turning ",A,B" into "A,B"; with no rows citys stays
                // empty.
                citys = citys.Substring(1);
            }
        }
    }
}
