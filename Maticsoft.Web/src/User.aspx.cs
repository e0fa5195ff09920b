using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using Maticsoft.DBUtility;
using System.Text;
using System.Data;
using tuan.Web.WebPage.UserControls;

public class WebPage_User : tuanWeb.SystemBBasePage
{
    protected System.Web.UI.WebControls.DropDownList ddlcity;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal3;
    protected Wuqi.Webdiyer.AspNetPager pager;
    protected System.Web.UI.HtmlControls.HtmlInputSubmit saixuan;
    protected System.Web.UI.WebControls.TextBox txtemail;
    protected System.Web.UI.WebControls.TextBox txtuser;
    protected YongHu YongHu1;

    public Maticsoft.BLL.UserInfo user = new Maticsoft.BLL.UserInfo();

    private Maticsoft.BLL.Order orderlist = new Maticsoft.BLL.Order();

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "user";
        // The city list is filled once, on the first request. On postback the dropdown restores
        // its items from view state.
        if(!this.Page.IsPostBack)
        {
            selectedvalue();
            PdbShow();
        }
        // Any POST, such as the filter button, re-runs the query with the current text boxes.
        if(Request.HttpMethod.Equals("POST"))
        {
            PdbShow();
        }
    }
    protected void pager_PageChanged(object sender, EventArgs e)
    {
        // Runs after OnLoad with the pager's new CurrentPageIndex, so this render replaces the one
        // drawn for the old page.
        PdbShow();
    }
    private void PdbShow()
    {
        int r = 0;
        string strWhere = " 1=1 ";
        if (txtuser.Text != "")
        {
            // Prefix match. Quotes are doubled to stay inside the SQL literal, so o'ne becomes
            // 'o''ne%'.
            strWhere = strWhere + " and Username like '" + txtuser.Text.Replace("'", "''") + "%'";
        }
        if (txtemail.Text != "")
        {
            strWhere = strWhere + " and Email like '" + txtemail.Text.Replace("'", "''") + "%'";
        }
        // "0" is the "全部城市" entry inserted by selectedvalue, so choosing it adds no city clause.
        // Non-numeric values become City_id=0 through GetInt's default.
        if (ddlcity.SelectedValue != "" && ddlcity.SelectedValue != "0")
        {
            strWhere = strWhere + " and City_id=" + Utils.Helper.GetInt(ddlcity.SelectedValue, 0);
        }
        StringBuilder headText = new StringBuilder();
        StringBuilder v = new StringBuilder();
        v.Append("<tr >");
        v.Append("<td width='20px'>ID</td>");
        v.Append("<td width='200px'>Email/用户名</td>");
        v.Append("<td width='90px' nowrap>姓名/城市</td>");
        v.Append("<td width='40px'>余额</td>");
        v.Append("<td width='40px'>邮编</td>");
        v.Append("<td width='120px'>注册时间</td>");
        v.Append("<td width='80px'>购买次数</td>");
        v.Append("<td width='100px'>联系电话</td>");
        v.Append("<td width='120px'>操作</td>");
        v.Append("</tr>");
        Literal3.Text = v.ToString();

        StringBuilder strhtml = new StringBuilder();
        // Fixed at 50 rows per page, ordered newest first. r receives the total match count for
        // the pager.
        DataSet userList = DbHelperSQL.Page(50, pager.CurrentPageIndex, "[User]", strWhere, "  Create_time desc", "*", out r);
        if (userList != null && userList.Tables.Count > 0 && userList.Tables[0].Rows.Count > 0)
        {
            for (int i = 0; i < userList.Tables[0].Rows.Count; i++)
            {
                DataRow dr = userList.Tables[0].Rows[i];
                // City_id must be a parseable integer. An empty value makes int.Parse throw. Each
                // row costs its own category lookup and order count query.
                Maticsoft.Model.Category cty = new Maticsoft.BLL.Category().GetModel(int.Parse(dr["City_id"].ToString()));

                if (i % 2 != 0)
                {
                    strhtml.Append("<tr  id='team-list-id-" + dr["id"] + "'>");
                }
                else
                {
                    strhtml.Append("<tr class=\"alt\"  id='team-list-id-" + dr["id"] + "'>");
                }
                strhtml.Append("<td style='width: 90px'>" + dr["Id"].ToString() + "</td>");
                strhtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Email"].ToString()) + "<br/>" + HttpUtility.HtmlEncode(dr["Username"].ToString()) + "</td>");
                // No matching category is shown as "all cities".
                if (cty != null)
                {
                    strhtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Realname"].ToString()) + "<br/>" + cty.Name + "</td>");
                }
                else
                {
                    strhtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Realname"].ToString()) + "<br/>全部城市</td>");
                }
                strhtml.Append("<td><span class='currency'>" + dr["Money"].ToString() + "</span></td>");
                strhtml.Append("<td>" + dr["Zipcode"].ToString() + "</td>");
                strhtml.Append("<td>" + dr["Sns"].ToString() + "<br/>" + dr["Create_time"].ToString() + "</td>");
                //购买次数
                strhtml.Append("<td>" + orderlist.GetModelList("State='pay' and User_id=" + dr["id"].ToString()).Count + "</td>");
                //电话号码
                strhtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Mobile"].ToString()) + "</td>");
                strhtml.Append("<td class='op'>");
                strhtml.Append("<a class='ajaxlink' href='/ajax/manage.aspx?action=userview&Id=" + dr["Id"].ToString() + "'>详情</a>｜");
                strhtml.Append("<a href='User_Bianji.aspx?id=" + dr["Id"].ToString() + "'>编辑</a>");
                strhtml.Append("</td>");
                strhtml.Append("</tr>");
            }
        }
        pager.RecordCount =r;
        Literal1.Text = strhtml.ToString();


    }

    private void selectedvalue()
    {
        StringBuilder sb = new StringBuilder();
        DataTable citydt = CityList;
        // Inserted first so "0" is always the top, default choice, ahead of the cities appended
        // below.
        ddlcity.Items.Insert(0, new ListItem("全部城市", "0"));
        for (int a = 0; a < citydt.Rows.Count; a++)
        {
            sb.Append("<option value='" + citydt.Rows[a]["id"].ToString() + "' >" + citydt.Rows[a]["Name"].ToString() + "</option>");
            ddlcity.Items.Add(new ListItem(citydt.Rows[a]["Name"].ToString(), citydt.Rows[a]["id"].ToString()));
        }
    }

}
