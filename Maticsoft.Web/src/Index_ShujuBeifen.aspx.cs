using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Text;
using tuanWeb;

public partial class WebPage_Index_ShujuBeifen : tuanWeb.SystemBBasePage
{

    //保存SQL临时变量
    protected DataTable selectoptions = new DataTable();
    protected bool backup = false;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);//此处请勿删除
        this.HeaderControl1.Select = "index";

        if (Request["buttontype"] == "开始备份")
        {
            // Any value other than exactly "all" backs up only the single chosen table.
            if (Utils.Helper.GetString(Request["bfzl"], "") == "all")
            {
                Utils.WebSiteHelper.BackUpAll();
                SetSuccess("备份成功");
            }
            else
            {
                string tablename = Utils.Helper.GetString(Request["tablename"], "");

                if (tablename.Length > 0)
                {
                    Utils.WebSiteHelper.BackUpSingle(tablename);
                    SetSuccess("备份成功");
                }
                else
                {
                    SetError("数据表选择错误");
                }
            }

        }
        //添加下拉框选项
        selectoptions.Columns.Add(new DataColumn("text", Type.GetType("System.String")));
        selectoptions.Columns.Add(new DataColumn("value", Type.GetType("System.String")));
        // Lists user tables (xtype 'U'). Each table name serves as both the shown text and the
        // submitted value.
        selectoptions = Maticsoft.DBUtility.DbHelperSQL.Query("select name as text,name as value from sysobjects where xtype='U' order by text").Tables[0];
        DataRow r = selectoptions.NewRow();
        r["text"] = "请选择数据表";
        r["value"] = "";
        // The placeholder sits at index 0 with an empty value, so posting it leaves tablename
        // empty and hits the error branch.
        selectoptions.Rows.InsertAt(r, 0);
    }
}
