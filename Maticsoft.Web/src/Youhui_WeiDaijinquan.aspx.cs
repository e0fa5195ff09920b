using System;
using System.Data;
using System.Text;
using System.Web;
using System.Collections.Generic;

using Maticsoft.DBUtility;

public partial class Youhui_WeiDaijinquan : tuanWeb.SystemBBasePage
{
    
    Maticsoft.BLL.Card card = new Maticsoft.BLL.Card();
    public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
    public List<Maticsoft.Model.Card> cardlist = new List<Maticsoft.Model.Card>();

    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();

    int pageIndex = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    Maticsoft.BLL.Partner part = new Maticsoft.BLL.Partner();
    Maticsoft.Model.Partner item1 = new Maticsoft.Model.Partner();

    public string par = "";

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        getZhuangtai();
    }
    /// <summary>
    /// remove
    /// </summary>
    /// <param name="id"></param>
    private void cardremove(string id)
    {

        card.Delete(id);
        this.SetSuccess("删除成功");
        Response.Redirect("Youhui_WeiDaijinquan.aspx", true);

    }
    /// <summary>
    /// Defaults to 1 when ViewState holds no value.
    /// </summary>
    public int pages {
        get {
            if(this.ViewState["pages"] != null)
                return Convert.ToInt32(this.ViewState["pages"].ToString());
            return 1;
        }
        set { this.ViewState["pages"] = value; }
    }
    /// <summary>
    /// The filter lives in ViewState so it survives postbacks; it defaults to a single space when
    /// none has been built.
    /// </summary>
    public string sqlWhere
    {
        get {
            if (this.ViewState["sqlWhere"] != null)
                return this.ViewState["sqlWhere"].ToString(); return " "; }
        set { this.ViewState["sqlWhere"] = value; }
    }

    /// <summary>
    /// Base condition: only unconsumed vouchers. SelectWhere appends to this field, so each call
    /// within one request adds its conditions again.
    /// </summary>
    string sql = " 1=1 and consume='N'";

    /// <summary>
    /// 删除代金券
    /// </summary>
    public void Delete()
    {
        // The success message says every unconsumed voucher was removed, whatever filter is shown.
        cardbll.DeleteByConsume();
        this.SetSuccess("未消费的代金券全部删除");
    }
    /// <summary>
    /// 下载excel
    /// </summary>
    /// <param name="teamid"></param>
    /// <param name="partnerid"></param>
    /// <param name="code"></param>
    /// <param name="state"></param>
    private void downCard(string teamid, string partnerid, string code, string state)
    {
        // Writes the filtered unconsumed vouchers as an HTML table under an .xls name; state is
        // not read.
        StringBuilder xmlstr = new StringBuilder();

        xmlstr.Append("<html>");
        xmlstr.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
        xmlstr.Append("<body><table border='1'>");
        
        xmlstr.Append("<tr>");
        xmlstr.Append("<td>ID</td>");
        xmlstr.Append("<td>编号</td>");
        xmlstr.Append("<td>代号</td>");
        xmlstr.Append("<td>面额</td>");
        xmlstr.Append("<td>实际抵用金额</td>");
        xmlstr.Append("</tr>");

        string sql = " 1=1 and consume='N'";
        if (teamid != "")
        {
            // Team and partner ids go through int.Parse so only numbers enter the SQL, and
            // non-numeric text throws; the code is quoted with single quotes doubled.
            sql = sql + " and Team_id=" + int.Parse(teamid);
        }
        if (partnerid != "")
        {
            sql = sql + " and Partner_id=" + int.Parse(partnerid);
        }
        if (code != "")
        {
            sql = sql + " and Code='" + code.Replace("'", "''") + "'";
        }
        DataSet ds = new Maticsoft.BLL.Card().GetList(sql);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    //获取当前记录
                    DataRow thisrow = ds.Tables[0].Rows[i];
                    xmlstr.Append("<tr>");
                    // The first column is a running number starting at 1, not the voucher id; the
                    // id follows, wrapped in single quotes.
                    xmlstr.Append("<td>" + (i + 1).ToString() + "</td>");
                    xmlstr.Append("<td>'" + thisrow["id"].ToString() + "'</td>");
                    xmlstr.Append("<td>" + thisrow["Code"].ToString() + "</td>");
                    xmlstr.Append("<td>" + thisrow["Credit"].ToString() + "</td>");

                    Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
                    // A DBNull Order_id converts to an empty string, so vouchers with no order and
                    // with order 0 both count as unused.
                    if (thisrow["Order_id"] == null || thisrow["Order_id"].ToString() == "" || int.Parse(thisrow["Order_id"].ToString()) == 0)
                    {
                        xmlstr.Append("<td>未使用</td>");
                    }
                    else
                    {
                        Maticsoft.Model.Order ordermodel = orderbll.GetModel(int.Parse(thisrow["Order_id"].ToString()));
                        float jinqian=float.Parse(thisrow["Credit"].ToString());
                        float dingdanjinqian=float.Parse(ordermodel.Price.ToString());
                        // With credit 50 and order price 80 this writes 50; with credit 50 and
                        // price 30 it writes 50 - 30 = 20.
                        if (dingdanjinqian >= jinqian)
                        {
                            xmlstr.Append("<td>" + jinqian + "</td>");
                        }
                        else
                        {
                            xmlstr.Append("<td>" + (jinqian - dingdanjinqian).ToString() + "</td>");
                        }
                        
                    }
                    xmlstr.Append("</tr>");
                }
            }
        }

        xmlstr.Append("</table></body></html>");
        // Response.End ends the request so the voucher list is not rendered after the file.
        Response.ClearHeaders();
        Response.Clear();
        Response.Expires = 0;
        Response.Buffer = true;
        Response.AddHeader("Accept-Language", "zh-tw");
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
        Response.ContentType = "Application/octet-stream";
        Response.Write(xmlstr.ToString());
        Response.End();
    }

    /// <summary>
    /// 下载txt
    /// </summary>
    /// <param name="teamid"></param>
    /// <param name="partnerid"></param>
    /// <param name="code"></param>
    /// <param name="state"></param>
    private void downCardtxt(string teamid, string partnerid, string code, string state)
    {
        // One CRLF-terminated line per voucher: site name|id|credit|team link.
        StringBuilder xmlstr = new StringBuilder();
        
        string sql = "1=1 and consume='N'";
        if (teamid != "")
        {
              sql = sql + " and Team_id=" + int.Parse(teamid);
        }
        if (partnerid != "")
        {
              sql = sql + " and Partner_id=" + int.Parse(partnerid);
        }
        if (code != "")
        {
            sql = sql + " and Code='" + code.Replace("'", "''") + "'";
        }
        DataSet ds = new Maticsoft.BLL.Card().GetList(sql);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow thisrow = ds.Tables[0].Rows[i];
                    xmlstr.Append(ASSystem.sitename + "|");
                    xmlstr.Append(thisrow["id"].ToString() + "|");
                    xmlstr.Append(thisrow["Credit"].ToString() + "|");    

                    DataSet dscity;
                    // par is rebuilt the same way for every row; with neither partner nor code
                    // given it keeps its previous value, empty on a fresh page.
                    if (partnerid != "" && code != "")
                        par = " and c.Partner_id=" + int.Parse(partnerid) + " and c.Code='" + code.Replace("'", "''") + "' ";
                    else if (partnerid != "" && code == "")
                        par = " and c.Partner_id=" + int.Parse(partnerid) + " ";
                    else if (partnerid == "" && code != "")
                        par = " and c.Code='" + code.Replace("'", "''") + "' ";

                    if (teamid != "")
                    {
                        // With a team id given, every line links to that team.
                        xmlstr.Append(WWWprefix + "team.aspx?id=" + teamid);
                    }
                    else
                    {
                        // Otherwise a random team (newid()) whose begin/end times bracket now and
                        // which has a matching voucher is picked per row, so lines can link to
                        // different teams. Times are compared as DateTime.Now.ToString() text in
                        // the server culture.
                        dscity = DbHelperSQL.Query("select top 1 t.Id,c.Team_id from Team as t,Card as c where t.Id=c.Team_id and  t.Begin_time<='" + DateTime.Now.ToString() + "' and t.End_time>='" + DateTime.Now.ToString() + "'" + par + " order by newid()");
                        if (dscity.Tables[0].Rows.Count > 0)
                        {
                            // Column 1 is c.Team_id and column 0 is t.Id; the join makes them
                            // equal, so the fallback gives the same id.
                            if (dscity.Tables[0].Rows[0][1].ToString() != "")
                            {
                                xmlstr.Append(WWWprefix + "team.aspx?id=" + dscity.Tables[0].Rows[0][1].ToString());
                            }
                            else
                            {
                                xmlstr.Append(WWWprefix + "team.aspx?id=" + dscity.Tables[0].Rows[0][0].ToString());
                            }
                        }
                        else
                        {
                            // With no running team, the link points to id 0.
                            xmlstr.Append(WWWprefix + "team.aspx?id=0");
                        }
                    }
                    Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

                    xmlstr.Append("\r\n");
                }
            }
        }

        Response.ClearHeaders();
        Response.Clear();
        Response.Expires = 0;
        Response.Buffer = true;
        Response.ContentType = "text/plain";
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", System.Text.Encoding.UTF8));
        Response.Write(xmlstr.ToString());
        Response.End();
    }

    /// <summary>
    /// 代金券未现金列表
    /// </summary>
    private void getZhuangtai()
    {
        // The filter is copied to Session because a GET carrying pagenum has no ViewState to
        // restore it from.
        Session["sql"] = sqlWhere;
        int totalcount;
        StringBuilder Literal1str = new StringBuilder();
        StringBuilder Literal2str = new StringBuilder();
        Literal1str.Append("<tr >");
        Literal1str.Append("<th width='120'>ID</th>");
        Literal1str.Append("<th width='40'>面额</th>");
        Literal1str.Append("<th width='120'>代号</th>");
        Literal1str.Append("<th width='80'>有效期限</th>");
        Literal1str.Append("<th width='100'>状态</th>");
        Literal1str.Append("<th width='180'>商户名称</th>");
        Literal1str.Append("<th width='380'>项目名称</th>");
        Literal1str.Append("<th width='40'>操作</th>");
        Literal1str.Append("</tr>");
        int i = 0;

        // Fetches one pager page ordered by Begin_time descending; totalcount is the full match
        // count the pager needs for its page links.
        cardlist = cardbll.SearchCard(AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "Begin_time desc", sqlWhere,out totalcount);

        AspNetPager1.RecordCount = totalcount;

        foreach (Maticsoft.Model.Card cardmodel in cardlist)
        {
            // Here the first row gets class alt.
            if (i % 2 != 0)
            {
                Literal2str.Append("<tr>");
            }
            else
            {
                Literal2str.Append("<tr class='alt'>");
            }
            i++;
            Literal2str.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(cardmodel.Id)) + "</td>");
            Literal2str.Append("<td nowrap>" + cardmodel.Credit + "</td>");
            Literal2str.Append("<td nowrap>" + HttpUtility.HtmlEncode(cardmodel.Code) + "</td>");
            Literal2str.Append("<td nowrap>" + cardmodel.Begin_time + "<br/>" + cardmodel.End_time + "</td>");
            if (cardmodel.consume == "Y")
            {
                Literal2str.Append("<td nowrap>已用</td>");
            }
            else if (cardmodel.consume == "N")
            {
                Literal2str.Append("<td nowrap>未用</td>");
            }
            else
            {
                Literal2str.Append("<td nowrap></td>");
            }
            // Each row looks up its partner and its team separately, so a page of N vouchers makes
            // 2N lookups.
            item1 = part.GetModel(cardmodel.Partner_id);
            if (item1 != null)
            {
                Literal2str.Append("<td>" + HttpUtility.HtmlEncode(item1.Username) + "</td>");
            }
            else
            {
                Literal2str.Append("<td>暂未商户</td>");
            }
            teammodel = teambll.GetModel(cardmodel.Team_id);
            if (teammodel != null)
            {
                Literal2str.Append("<td>" + HttpUtility.HtmlEncode(teammodel.Title) + "</td>");
            }
            else
            {
                Literal2str.Append("<td>暂未项目</td>");
            }
            Literal2str.Append("<td class='op' nowrap>" );
            // The id is URL-encoded, then attribute-encoded for the href; ask holds the
            // confirmation prompt, and pagenum carries the current page.
            Literal2str.Append("<a href='Youhui_WeiDaijinquan.aspx?cardremove=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Convert.ToString(cardmodel.Id))) + "&pagenum=" + AspNetPager1.CurrentPageIndex + "' ask='确定删除本张代金券？'>删除</a>");
            Literal2str.Append("</td>");
            Literal2str.Append("</tr>");
        }
        Literal1.Text = Literal1str.ToString();
        Literal2.Text = Literal2str.ToString();
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.HeaderControl1.Select = "youhuiquan";
        // Removal comes first: Response.Redirect with true ends the request, so nothing below runs
        // on a delete.
        if (Request.QueryString["cardremove"] != null)
        {
            this.cardremove(Request.QueryString["cardremove"].ToString());
        }
        // A non-numeric team or partner id makes int.Parse throw inside SelectWhere, and the user
        // gets an error message instead.
        if (Request["saiXuan"] == "筛选")
        {
            try
            {
                SelectWhere();
            }
            catch (Exception)
            {
                SetError("参数错误，请重新输入");
            }
        }

        if (!Page.IsPostBack)
        {
            if (Request.QueryString["pagenum"] != null)
            {
                // A GET with pagenum reuses the filter saved in Session and jumps to that page;
                // without a saved filter it rebuilds one from the text boxes.
                if (Session["sql"] != null) sqlWhere = Session["sql"].ToString(); else SelectWhere();
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pagenum"]);
            }
            else
            {
                SelectWhere();
            }
        }
        // Both downloads read the text boxes directly rather than sqlWhere, so they use the
        // current box values.
        if (Request["download"] == "下载")
        {

            string teamid = this.txtteamid.Text;
            string partnerid = this.txtparent.Text;
            string code = this.txtcode.Text;
            downCard(teamid, partnerid, code, "");

        }
        if (Request["txtdown"] == "txt下载")
        {

            string teamid = this.txtteamid.Text;
            string partnerid = this.txtparent.Text;
            string code = this.txtcode.Text;
            downCardtxt(teamid, partnerid, code, "");

        }

        if (Request["delete"] == "删除")
        {
            this.Delete();
        }
        // The list is rebuilt on every request that gets this far, after any delete, so it shows
        // the current state.
        getZhuangtai();
    }

    /// <summary>
    /// 筛选条件
    /// </summary>
    public void SelectWhere()
    {
        // Only the team and partner ids are parsed as integers; the code is quoted with single
        // quotes doubled.
        if (txtteamid.Text != "")
        {
            sql = sql + " and Team_id=" + int.Parse(txtteamid.Text) + " ";
        }

        if (txtparent.Text != "")
        {
            sql = sql + " and Partner_id=" + int.Parse(txtparent.Text) + " ";
        }
        if (txtcode.Text != "")
        {
            sql = sql + " and  code='"+txtcode.Text.Replace("'", "''")+"' ";
        }
        sqlWhere = sql;
    }
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    protected System.Web.UI.WebControls.TextBox txtcode;
    protected System.Web.UI.WebControls.TextBox txtparent;
    protected System.Web.UI.WebControls.TextBox txtteamid;
    protected tuan.Web.WebPage.UserControls.Youhui Youhui1;
}
