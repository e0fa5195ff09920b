using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Wuqi.Webdiyer;
using Utils;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace tuan.Web.ajax
{
    public class fare_template : tuanWeb.BBasepage
    {
        protected string asaction = string.Empty;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            asaction = Helper.GetString(Request["action"], string.Empty);
            // The add and edit actions write a dialog as JSON and end the response. The save
            // actions do not end it, and neither does an unknown action.
            if (asaction == "add")
            {
                string pagehtml = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/fare_template.aspx");
                Response.Clear();
                Response.Write(WebSiteHelper.GetJson(pagehtml, "dialog"));
                Response.End();
            }
            else if (asaction == "addsave")
            {
                string name = Helper.GetString(Request["name"], string.Empty);
                string value = Helper.GetString(Request["value"], string.Empty);
                using (tuanDataBase dataBase = new tuanDataBase(false))
                {
                    // The id returned by FareTemplate_add becomes the templateid that the detail
                    // rows are saved under.
                    SaveDetails(dataBase, DBHelper.FareTemplate_add(dataBase, name, value), value);
                }
            }
            else if (asaction == "edit")
            {
                int id = Helper.GetInt(Request["id"], 0);
                // A missing or non-positive id makes edit write nothing.
                if (id > 0)
                {
                    string pagehtml = WebSiteHelper.LoadPageString("~/webpage/ajaxpage/fare_template.aspx?id=" + id);
                    Response.Clear();
                    Response.Write(WebSiteHelper.GetJson(pagehtml, "dialog"));
                    Response.End();
                }
            }
            else if (asaction == "editsave")
            {
                int id = Helper.GetInt(Request["id"], 0);
                string name = Helper.GetString(Request["name"], string.Empty);
                string value = Helper.GetString(Request["value"], string.Empty);
                using (tuanDataBase dataBase = new tuanDataBase(false))
                {
                    DBHelper.FareTemplate_edit(dataBase, id, name, value);
                    SaveDetails(dataBase, id, value);
                }
            }
        }

        /// <summary>
        /// 按模板值重写运费模板明细(计算运费时按省份读取)：值为 JSON 数组，
        /// 每项 {"city":省份,"onefare":首件运费,"number":首件数量,"fareadd":续件运费}
        /// </summary>
        private static void SaveDetails(tuanDataBase dataBase, int id, string value)
        {
            // Old details are deleted first, so the saved value always replaces them fully. A
            // value that deserializes to null leaves the template with no details.
            dataBase.SqlExec("delete from faretemplate_details where templateid=@id", new SqlParameter[] { new SqlParameter("id", id) });
            List<Dictionary<string, object>> rows = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(value);
            for (int i = 0; rows != null && i < rows.Count; i++)
            {
                Dictionary<string, object> d = rows[i];
                // Every key must be present, because the dictionary indexer throws on a missing
                // one. The fallbacks are 1 for number and 0 for both fares.
                DBHelper.FareTemplate_details_add(dataBase, id, Convert.ToString(d["city"]), Helper.GetDecimal(d["onefare"], 0), Helper.GetInt(d["number"], 1), Helper.GetDecimal(d["fareadd"], 0));
            }
        }
    }
}
