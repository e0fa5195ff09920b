using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Text;

public partial class WebPage_Index_CaiwuJilu : tuanWeb.HelpBBasePage
{
    public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    public Maticsoft.Model.Flow flowmodel = new Maticsoft.Model.Flow();
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    
    /// <summary>
    /// Selects which flow action is listed and which heading GetHead returns; defaults to store.
    /// </summary>
    public string type = "store";
    public int pages
    {      
        get
        {
            if (this.ViewState["pages"] != null)
            {
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            }
            else
                return 1;
        }
        set { this.ViewState["pages"] = value; }
    }

    public string sqlWhere
    {      
        get
        {
            if (this.ViewState["sqlWhere"] != null)
            {
                return this.ViewState["sqlWhere"].ToString();
            }
            else
                return " Action='store'";
        }
        set { this.ViewState["sqlWhere"] = value; }
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // The s value sets both the type and the filter; single quotes are doubled.
        if(Request.QueryString["s"]!=null){
            type = Request.QueryString["s"].ToString();     
            sqlWhere = " Action='"+type.Replace("'", "''")+"'";
        }
        // Runs on every request, postbacks included, before the pager event renders again.
        getJilu();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getJilu();
    }

    /// <summary>
    /// 获取流量
    /// </summary>
    private void getJilu()
    {

        StringBuilder strTotal = new StringBuilder();
        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        Literal1.Text = Maticsoft.BLL.Flow.GetHead(type).ToString();
        // Charges are read from the Pay table rather than Flow, taking only rows with Order_id=0.
        if (type=="charge")
        {
            sqlWhere = " Order_id=0 ";
            DataTable dt = DbHelperSQL.SelectByPager("*", "Order_id=0", "Create_time desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize,"Pay","","").MyData;
            // The total comes from a separate count query over the same condition.
            AspNetPager1.RecordCount = Convert.ToInt32(DbHelperSQL.GetSingle("select count(1) from Pay where Order_id=0"));
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Every "as" becomes a comma and the second piece is taken as the user id,
                    // e.g. "17as42" gives user 42; an Id without "as" leaves one piece, and str[1]
                    // throws.
                    string[] str = dt.Rows[i]["Id"].ToString().Replace("as", ",").Split(',');
                    Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
                    user = userbll.GetModel(Convert.ToInt32(str[1].ToString()));
                    if (i % 2 != 0)
                    {
                        strTotal.Append("<tr>");
                    }
                    else
                    {
                        strTotal.Append("<tr class='alt'>");
                    }
                    // An unknown user leaves the row one cell short.
                    if (user != null)
                    {
                        strTotal.Append("<td width='200'>" + HttpUtility.HtmlEncode(user.Email) + "/"+HttpUtility.HtmlEncode(user.Username)+"</td>");
                    }
                    strTotal.Append("<td width='100'>在线充值</td>");
                    strTotal.Append("<td width='160'>" + dt.Rows[i]["Money"] + "</td>");
                    strTotal.Append("<td width='200'>" + dt.Rows[i]["Bank"] + "</td>");
                    strTotal.Append("<td width='200'>" + dt.Rows[i]["Create_time"] + "</td>");
                    strTotal.Append("</tr>");
                }
            }
        }
        else
        {
            List<Maticsoft.Model.Flow> model = new List<Maticsoft.Model.Flow>();
            int TotalCount = 0;
            // SearchFlow returns the total record count through its out parameter.
            model = flowbll.SearchFlow(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "order by Create_time desc", sqlWhere , out TotalCount);
            AspNetPager1.RecordCount = TotalCount;
            pages = AspNetPager1.CurrentPageIndex;

            int i = 0;
            foreach (Maticsoft.Model.Flow fm in model)
            {
                // The row index i is passed to GetContent.
                strTotal.Append(Maticsoft.BLL.Flow.GetContent(fm.User_id, type, fm.Money, fm.Admin_id, fm.Create_time, fm.Detail_id, i));
                i++;
            }
          }
            Literal2.Text = strTotal.ToString();
    }

    /// <summary>
    /// 按钮样式
    /// </summary>
    public string GetStyle(string s, string style)
    {
        string str = "";
        // Returns the class attribute only when the two values match, otherwise an empty string.
        if (s == style)
        {
            str = "class='current'";
        }
        return str;
    }
}
