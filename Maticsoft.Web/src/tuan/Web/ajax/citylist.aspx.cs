using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
namespace tuan.Web.ajax
{
    public class citylist : tuanWeb.FBasePage
    {
        /// <summary>
        /// Writes a select of the farecitys rows whose parent is pid, with 0 passed as the
        /// fallback. Only the top level (pid 0) gets name='province'.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int pid = Helper.GetInt(Request["pid"], 0);
            DataTable list = new DataTable();
            using (tuanDataBase db = new tuanDataBase(false))
            {
                list = db.SqlExecDatatable("select * from farecitys where pid=" + pid);
            }
            string str = "<select pid='" + pid + "' datatype='require' require='true' msg='请选择省市区' msgid='errorcitylist' group='a' onchange='changecity(" + pid + ")'";
            if (pid == 0) { str += " name='province'"; }
            str += " ><option value=''>请选择</option>";
            string html = string.Empty;
            for (int i = 0; i < list.Rows.Count; i++)
            {
                DataRowObject drow = new DataRowObject(list.Rows[i]);
                html += "<option oid='" + drow["id"] + "' value='" + drow["name"] + "'>" + drow["name"] + "</option>";
            }
            str += html + "</select>";
            // When there are no child rows the response body is empty, so no further select is
            // produced for that level.
            if (html != string.Empty)
            {
                Response.Write(str);
                Response.End();
            }
            else
            {
                Response.Write("");
                Response.End();
            }
        }
    }
}
