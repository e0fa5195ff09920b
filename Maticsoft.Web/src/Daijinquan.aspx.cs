using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using tuanWeb;
using System.Text;
using Maticsoft.BLL;
using Maticsoft.DBUtility;

/// <summary>
/// Voucher list page with delete and two export formats.
/// </summary>
public class WebPage_Youhui_Daijinquan : tuanWeb.SystemBBasePage
{
    /// <summary>
    /// 分页
    /// </summary>
    public int pages
    {

        get
        {
            if (ViewState["pages"] != null)
            {
                return Convert.ToInt32(ViewState["pages"].ToString());


            }
            else return 1;
        }
        set { ViewState["pages"] = value; }
    }

    private Maticsoft.Model.Partner item1 = new Maticsoft.Model.Partner();
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected UserControls_FooterControl FooterControl1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected UserControls_HeaderControl HeaderControl1;
    protected System.Web.UI.WebControls.Literal Literal1;
    protected System.Web.UI.WebControls.Literal Literal2;
    private int pageIndex = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    private Maticsoft.BLL.Partner part = new Maticsoft.BLL.Partner();
    /// <summary>
    /// Base condition; "1=1" lets every filter start with " and". It is rebuilt on each request, so
    /// SelectWhere never stacks filters from earlier requests.
    /// </summary>
    private string sql = " 1=1 and consume='Y'";
    /// <summary>
    /// 搜索中间变量
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (ViewState["sqlWhere"] != null)
            {
                return ViewState["sqlWhere"].ToString();
            }
            else return " ";
        }
        set { ViewState["sqlWhere"] = value; }
    }

    /// <summary>
    /// 项目
    /// </summary>
    public Maticsoft.BLL.Team teambll= new Maticsoft.BLL.Team();
    public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
    private Maticsoft.BLL.Card card = new Maticsoft.BLL.Card();
    public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
    public List<Maticsoft.Model.Card> cardlist = new List<Maticsoft.Model.Card>();
    public string par = "";
    protected TextBox txtcode;
    protected TextBox txtparent;
    protected TextBox txtteamid;
    protected tuan.Web.WebPage.UserControls.Youhui Youhui1;
    /// <summary>
    /// 项目管理
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        //子目录导航状态
        HeaderControl1.Select = "youhuiquan";
        

        // cardremove ends the request with a redirect, so nothing below runs; the redirect drops
        // pagenum and the filter, so the list reloads with defaults.
        if (Request.QueryString["cardremove"] != null)
        {
            cardremove(Request.QueryString["cardremove"].ToString());


        }
        if (Request["saiXuan"] == "筛选")
        {

            SelectWhere();

        }
        // On a first request, pagenum restores the saved condition; otherwise the condition is
        // built from the text boxes, which yields just the base condition when they are empty.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["pagenum"] != null)
            {
                sqlWhere = Session["sql"].ToString();
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(Request.QueryString["pagenum"]);
            }
            else
            {
                 SelectWhere();
            }
        }
        
        // Both exports end the response, so the list below is not rendered for those requests.
        if (Request["download"] == "下载")
        {


            string teamid = txtteamid.Text;
            string partnerid = txtparent.Text;
            string code = txtcode.Text;
            downCard(teamid, partnerid, code, "");


        }
        if (Request["txtdown"] == "txt下载")
        {


            string teamid = txtteamid.Text;
            string partnerid = txtparent.Text;
            string code = txtcode.Text;
            downCardtxt(teamid, partnerid, code, "");

        }
       
       
        getZhuangtai();

    }
    /// <summary>
    /// 删除卡券
    /// </summary>
    /// <param name="id"></param>
    private void cardremove(string id)
    {
        
        

            // The deletion has no paid-order check.
            card.Delete(id);
            SetSuccess("删除成功");

            Response.Redirect("Youhui_Daijinquan.aspx", true);
        
    }
    
    /// <summary>
    /// 下载卡券
    /// </summary>
    private void downCard(string teamid, string partnerid, string code, string state)
    {

        
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("<html>");
        strBuilder.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
        strBuilder.Append("<body><table border='1'>");
        strBuilder.Append("<tr>");
        strBuilder.Append("<td" + ">ID</td>");
        strBuilder.Append("<td" + ">编号</td>");
        strBuilder.Append("<td" + ">代号</td>");
        strBuilder.Append("<td" + ">面额</td>");
        strBuilder.Append("<td" + ">实际抵用金额</td>");
        strBuilder.Append("</tr>");

        string where = " 1=1 and consume='Y'";
        // int.Parse throws on non-numeric team or partner ids.
        if (teamid != "")
        {
            where += " and Team_id=" + int.Parse(teamid) + "";
        }
        if (partnerid != "")
        {
            where += " and Partner_id=" + int.Parse(partnerid) + "";
        }
        if (code != "")
        {
            where += " and Code='" + code.Replace("'", "''") + "'";
        }
       
        DataSet ds = new Maticsoft.BLL.Card().GetList(where);
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow row = ds.Tables[0].Rows[i];


                strBuilder.Append("<tr>");
                // The first column is a 1-based row number, not the card id.
                strBuilder.Append("<td>" + (i + 1).ToString()+ "</td>");
                strBuilder.Append("<td>'" + row["id"].ToString() + "'</td>");
                strBuilder.Append("<td>" + row["Code"].ToString() + "</td>");
                strBuilder.Append("<td>" + row["Credit"].ToString() + "</td>");
                Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                // An Order_id that is null, empty or 0 marks the card as unused.
                if ((row["Order_id"] == null) || (row["Order_id"].ToString() == "") || (int.Parse(row["Order_id"].ToString()) == 0))
                {
                    strBuilder.Append("<td>未使用</td>");


                }
                else
                {
                    Maticsoft.Model.Order ordermodel = order.GetModel(int.Parse(row["Order_id"].ToString()));
                    // The real deduction is the smaller of face value and order price, e.g. credit
                    // 50 on a 30 order gives 30.
                    float crier = float.Parse(row["Credit"].ToString());
                    float price = float.Parse(ordermodel.Price.ToString());
                    if (price >= crier)
                    {
                        strBuilder.Append("<td>" + crier + "</td>");
                    }
                    else
                    {
                        strBuilder.Append("<td>" + price.ToString() + "</td>");
                    }


                }
                strBuilder.Append("</tr>");
            }
        }
        strBuilder.Append("</table></body></html>");


        // Headers and buffered output are cleared so only the file reaches the client;
        // Response.End stops the rest of the page.
        Response.ClearHeaders();
        Response.Clear();

        Response.Expires = 0;

        Response.Buffer = true;
        Response.AddHeader("Accept-Language", "zh-tw");

        // The HTML table is sent as card_yyyy-MM-dd.xls with a UTF-8 URL-encoded name.
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
        Response.ContentType = "Application/octet-stream";
        Response.Write(strBuilder.ToString());

        Response.End();


    }
    /// <summary>
    /// 下载卡券(TXT)
    /// </summary>
    private void downCardtxt(string teamid, string partnerid, string code, string state)
    {

       
        StringBuilder strBuilder = new StringBuilder();
       
        string where = "1=1 and "+" consume='Y'";
        if (teamid != "")
        {
            where += " and Team_id=" + int.Parse(teamid) + "";
        }
        if (partnerid != "")
        {
            where += " and Partner_id=" + int.Parse(partnerid) + "";
        }
        if (code != "")
        {
            where += " and Code='" + code.Replace("'", "''") + "'";
        }
        DataSet ds = new Maticsoft.BLL.Card().GetList(where);
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow row = ds.Tables[0].Rows[i];


                // Each line is sitename|id|credit|team link, ended by CRLF.
                strBuilder.Append(ASSystem.sitename + "|"); 
                strBuilder.Append(row["id"].ToString() + "|");
               
                strBuilder.Append(row["Credit"].ToString() + "|");
                if (partnerid != "")
                {
                    // par is a field, so the partner filter applies to every card's team lookup in
                    // this request.
                    par = " and Partner_id=" + int.Parse(partnerid);
                }
                // Runs once per card; order by newid() picks one random current normal team with
                // Card>0, so cards can get different teams.
                DataSet ds1 = DbHelperSQL.Query("select top 1 Id from Team where Begin_time<='" + DateTime.Now.ToString() + "' and End_time>='" + DateTime.Now.ToString() + "' and Team_type='normal' and Card>0" + par + " order by newid()");
                // A given team id is used as typed and the random team is ignored.
                if (teamid != "")
                {
                    strBuilder.Append(WWWprefix + "team.aspx?id=" + teamid + "");

                }
                else
                {
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        strBuilder.Append(WWWprefix + "team.aspx?id=" + ds1.Tables[0].Rows[0][0].ToString() + "");
                    }
                    else
                    {
                        // With no matching team the link points to id=0.
                        strBuilder.Append(WWWprefix + "team.aspx?id=0");

                    }
                }
                Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
                strBuilder.Append("\r\n");
            }
        }
        

        Response.ClearHeaders();
        Response.Clear();

        Response.Expires = 0;

        Response.Buffer = true;

        Response.ContentType = "text/plain";

        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("card_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", System.Text.Encoding.UTF8));
        Response.Write(strBuilder.ToString());

        Response.End();


    }
    /// <summary>
    /// 获取状态
    /// </summary>
    private void getZhuangtai()
    {
        //搜索中间变量赋值
        Session["sql"] = sqlWhere;
       
        int recordCount;
        StringBuilder strBuilder = new StringBuilder();
        StringBuilder strBuilder1 = new StringBuilder();

       
        strBuilder.Append("<tr >");
        strBuilder.Append("<th width='120'>ID</th>");
        strBuilder.Append("<th width='40'>面额</th>");
        strBuilder.Append("<th width='120'>代号</th>");
        strBuilder.Append("<th width='80'>有效期限</th>");
        strBuilder.Append("<th width='100'>状态</th>");
        strBuilder.Append("<th width='180'>商户名称</th>");
        strBuilder.Append("<th width='380'>项目名称</th>");
        strBuilder.Append("<th width='40'>操作</th>");
        strBuilder.Append("</tr>");

        int tyeList = 0;

        cardlist = cardbll.SearchCard( AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, "*", "Begin_time desc", sqlWhere, out recordCount);

        AspNetPager1.RecordCount = recordCount;
        foreach (var t in cardlist)
        {
            // Rows alternate starting with class 'alt' on the first row.
            if (tyeList % 2 != 0)
            {
                strBuilder1.Append("<tr>");
            }
            else
            {
                strBuilder1.Append("<tr class='alt'>");
            }
            tyeList++;
            strBuilder1.Append("<td>" + t.Id + "</td>");
            strBuilder1.Append("<td nowrap>" + t.Credit + "</td>");
            strBuilder1.Append("<td nowrap>" + t.Code + "</td>");
            strBuilder1.Append("<td nowrap>" + t.Begin_time + "<br/>" + t.End_time + "</td>");

            // Only Y and N are labelled; any other consume value gives an empty cell.
            if (t.consume == "Y")
            {
                strBuilder1.Append("<td nowrap>已用</td>");
            }
            else if(t.consume=="N")
            {
                strBuilder1.Append("<td nowrap>未用</td>");
            }
            else
            {
                strBuilder1.Append("<td nowrap></td>");
            }

            // Partner and project are looked up once per row.
            item1 = part.GetModel(t.Partner_id);
            if (item1 != null)
            {
                strBuilder1.Append("<td>" + item1.Username + "</td>");
            }
            else
            {
                strBuilder1.Append("<td>暂未商户</td>");
            }
            teammodel = teambll.GetModel(t.Team_id);
            if (teammodel != null)
            {
                strBuilder1.Append("<td>"+teammodel.Title+"</td>");
            }
            else
            {
                strBuilder1.Append("<td>暂未项目</td>");
            }
           

            strBuilder1.Append("<td class='op' nowrap>");

            strBuilder1.Append("<a href='Youhui_Daijinquan.aspx?cardremove=" + t.Id + "&pagenum=" + AspNetPager1.CurrentPageIndex+"' ask='确定删除本张代金券？'>删除</a>");
            strBuilder1.Append("</td>");
            

            strBuilder1.Append("</tr>");


        }


        Literal1.Text =strBuilder.ToString();
        Literal2.Text =strBuilder1.ToString(); 
    }
    /// <summary>
    /// 分页
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {



        getZhuangtai();
    }



    /// <summary>
    /// 搜索
    /// </summary>

   public void SelectWhere()
    {
          // int.Parse throws on non-numeric team or partner ids; the code has its quotes doubled.
          if(txtteamid.Text!=""){
              sql +=" and Team_id="+int.Parse(txtteamid.Text)+" ";
          }
          if (txtparent.Text!="")
          {
              sql += " and Partner_id=" + int.Parse(txtparent.Text) + " ";
          }
          if (txtcode.Text != "")
          {
              sql += " and  code='" + txtcode.Text.Replace("'", "''") + "' ";
          }
          sqlWhere = sql;
         
     
    }


}
