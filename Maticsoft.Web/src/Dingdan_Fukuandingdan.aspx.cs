using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.Web.WebPage;
using Utils;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using tuanWeb;
using Maticsoft.DBUtility;

public partial class WebPage_Dingdan_Fukuandingdan : OrderBBasePage
{
    /// <summary>
    /// 0 means no page was given; getFukuan then takes the page from the pager.
    /// </summary>
    public int pagenum = 0;
    protected string beginTime = "";
    protected string lasttime = "";
    protected string strTeamid = "";
    public int j = 0;
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
    /// <summary>
    /// Kept in ViewState so it survives postbacks; reads 1 before anything is stored.
    /// </summary>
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

    /// <summary>
    /// Kept in ViewState so a filter survives paging postbacks; the default lists paid orders only.
    /// </summary>
    public string sqlWhere
    {
        get
        {
            if (this.ViewState["sqlWhere"] != null)
            {
                return this.ViewState["sqlWhere"].ToString();
            }
            else
                return " State='pay' ";
        }
        set { this.ViewState["sqlWhere"] = value; }
    }


    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        this.Page.Header.Controls.Add(new System.Web.UI.LiteralControl(
            "<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"
        ));
        HeaderControl1.Select = order;
        if (Request["pagenum"] != null)
        {
            // A non-numeric pagenum reports an error and leaves pagenum at 0.
            if (Utility.IsNum(Request["pagenum"].ToString()))
            {
                pagenum = Convert.ToInt32(Request["pagenum"]);
            }
            else {
                SetError("友情提示：参数非法");
            }
        }
        if (!Page.IsPostBack)
        {
            // Without Type, getFukuan uses the join stored in Session["strTable"], or plain
            // [order] if none is stored.
            Session.Remove("Type");
            getFukuan();
        }
        // Response.Redirect ends the request, so the list rendered above is discarded and later
        // checks do not run.
        if (Request["y"] == "y")
        {
            Response.Redirect("Dingdan_DangqiDingdan.aspx?y=y");
        }
        if (Request["y"] == "w")
        {
            Response.Redirect("Dingdan_DangqiDingdan.aspx?y=w");
        }
        // setSqlWhere must run first, so getFukuan reads the new sqlWhere and Session["Type"].
        if (Request["btnselect"] == "筛选")
        {
            setSqlWhere();
            getFukuan();
        }
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Cleared so getFukuan takes the new page from the pager instead of the query string.
        pagenum = 0;
        if (Request["Type"] != null)
        {
            Session["Type"] = Request["Type"];
        }
        getFukuan();
    }

    /// <summary>
    /// 获取支付订单信息
    /// </summary>
    private void getFukuan()
    {
        StringBuilder strHeader = new StringBuilder();
        StringBuilder strTotal = new StringBuilder();
        strHeader.Append("<tr >");
        strHeader.Append("<th width='40'>ID</th>");
        strHeader.Append("<th width='400'>项目</th>");
        strHeader.Append("<th width='70'>用户</th>");
        strHeader.Append("<th width='30' nowrap>数量</th>");
        strHeader.Append("<th width='50' nowrap>总款</th>");
        strHeader.Append("<th width='50' nowrap>支付方式</th>");
        strHeader.Append("<th width='50' nowrap>余付</th>");
        strHeader.Append("<th width='50' nowrap>支付</th>");
        strHeader.Append("<th width='50' nowrap>递送</th>");
        strHeader.Append("<th width='30' nowrap>操作</th>");
        strHeader.Append("</tr>");

        Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
        Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
        Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        Maticsoft.Model.Order model = new Maticsoft.Model.Order();
        // A pagenum from the query string wins over the pager's current page.
        if (pagenum == 0)
        {
            pagenum = AspNetPager1.CurrentPageIndex;
        }
        string strTable = "";
        Pagers p=null;
        if (Session["Type"] != null)
        {
            // Type true joins orderdetail, which the team id search needs; false joins user, which
            // the username and email searches need.
            if (Convert.ToBoolean(Session["Type"].ToString()))
            {
                strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                p= DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            else
            {
                strTable = "[order] left join [user] on [order].user_id=[user].id";
                p= DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            // The chosen join is remembered so later requests without Type use the same table.
            Session.Add("strTable", strTable);
        }
        else
        {
            if (Session["strTable"] != null)
            {
                p= DbHelperSQL.SelectByPager("[order].*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");                
            }
            else {
                // With no stored join, whole rows come from [order] alone.
                p = DbHelperSQL.SelectByPager("*", sqlWhere, "pay_time desc", pagenum, AspNetPager1.PageSize,"[order]", "", "");
            }
        }
        AspNetPager1.RecordCount = p.TotalRecords;           
        // Remembers the page that was shown.
        pages = pagenum;
        if (p.MyData.Rows.Count > 0)
        {
            int i = 0;
            for (int j = 0; j < p.MyData.Rows.Count; j++)
            {
                DataRow dr = p.MyData.Rows[j];

                // i counts only rows whose order was found, so striping ignores skipped rows.
                if (i % 2 != 0)
                {
                    strTotal.Append("<tr>");
                }
                else
                {
                    strTotal.Append("<tr class='alt'>");
                }
                strTotal.Append("<td>" + dr["Id"] + "</td>");
                model = bll.GetModel(Convert.ToInt32(dr["Id"].ToString()));
                // A row whose order cannot be loaded gets no cells at all.
                if (model != null)
                {
                    teammodel = teambll.GetModel(model.Team_id);
                    // An order whose team is not found is listed through its order details, one
                    // numbered link per detail.
                    if (teammodel != null)
                    {
                        strTotal.Append("<td>" + teammodel.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + teammodel.Id + "' target='_blank'>" + HttpUtility.HtmlEncode(teammodel.Title) + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(model.Result) + "</font></a>)</td>");
                    }
                    else
                    {
                        detaillist = detailbll.Searchorderdetail(int.Parse(dr["Id"].ToString()));
                        strTotal.Append("<td>&nbsp;");
                        int c = 0;
                        foreach (Maticsoft.Model.orderdetail m in detaillist)
                        {
                            c++;
                            strTotal.Append("(<a class='deal-title' href='../team.aspx?id=" + m.Teamid + "' target='_blank'>" + c + ":");
                            // A detail whose team no longer exists shows only its number.
                            strTotal.Append(teambll.GetModel(Convert.ToInt32(m.Teamid)) == null ? "" : HttpUtility.HtmlEncode(teambll.GetModel(Convert.ToInt32(m.Teamid)).Title) + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(m.Result) + "</font><font style='color:red'>(" + m.Num + "件)</font>");
                            strTotal.Append("</a>)<br>");
                        }
                        strTotal.Append("</td>");
                    }
                    // One user cell per matching user; an empty cell keeps the columns aligned
                    // when none match.
                    if (ubll.GetModelList("Id=" + model.User_id).Count > 0)
                    {
                        foreach (Maticsoft.Model.UserInfo umodel in ubll.GetModelList("Id=" + model.User_id))
                        {
                            strTotal.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + model.User_id + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(umodel.Email) + "<br/>" + HttpUtility.HtmlEncode(umodel.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(umodel.Mobile)) + "' class='ajaxlink'>短信</a></td>");
                        }
                    }
                    else
                    {
                        strTotal.Append("<td>&nbsp;</td>");
                    }
                    strTotal.Append("<td>" + model.Quantity + "</td>");
                    strTotal.Append("<td><span class='money'>¥</span>" + model.Origin + "</td>");
                    // Compared in lower case; any service not listed here shows as 线下.
                    if (model.Service.ToLower() == "yeepay")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                    }
                    else if (model.Service.ToLower() == "alipay")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                    }
                    else if (model.Service.ToLower() == "tenpay")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                    }
                    else if (model.Service.ToLower() == "chinabank")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>网银</td>");
                    }
                    else if (model.Service.ToLower() == "chinamobilepay")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>中国移动</td>");
                    }
                    else if (model.Service.ToLower() == "credit")
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>余额</td>");
                    }
                    else
                    {
                        strTotal.Append("<td><span class='money'>&nbsp;</span>线下</td>");
                    }
                    strTotal.Append("<td><span class='money'>¥</span>" + model.Credit + "</td>");
                    strTotal.Append("<td><span class='money'>¥</span>" + model.Money + "</td>");
                    // Express "N" in any case shows a coupon; otherwise Express_id names a
                    // Category, and 0 leaves the cell empty.
                    if (model.Express.ToUpper() == "N")
                    {
                        strTotal.Append("<td>优惠券</td>");
                    }
                    else
                    {
                        if (model.Express_id != 0)
                        {
                            if (model.Express_id != 0)
                            { 
                                Maticsoft.Model.Category category = new Maticsoft.BLL.Category().GetModel(model.Express_id);
                                if (category != null)
                                {
                                    strTotal.Append("<td>" + category.Name + "<br>");
                                    strTotal.Append("</td>");
                                }
                                else
                                {
                                    strTotal.Append("<td></td>");
                                }
                            }
                            else
                            {
                                strTotal.Append("<td>快递</td>");
                            }
                        }
                        else
                        {
                            strTotal.Append("<td></td>");
                        }
                    }
                    // pagenum goes into the detail link so the same page can be shown again.
                    strTotal.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + model.Id + "&pagenum=" + pagenum + "' class='ajaxlink'>详情</a></td>");
                    strTotal.Append("</tr>");
                    i++;
                }
            }
        }
        Literal1.Text = strHeader.ToString();
        Literal2.Text = strTotal.ToString();
    }

    /// <summary>
    /// 时间
    /// </summary>
    /// <returns></returns>
    public string getTime()
    {
        StringBuilder strTotal = new StringBuilder();
        strTotal.Append("<option value=''></option>");
        // Hours 0 to 23, after an empty option that means no hour.
        for (int i = 0; i < 24; i++)
        {
            strTotal.Append("<option value='"+i+"'>"+i+"</option>");
        }
        return strTotal.ToString();
    }


    /// <summary>
    /// 获得where条件
    /// </summary>
    public  void setSqlWhere()
    {
        string firstTime = this.firstTime.Text;
        string endTime = this.endTime.Text;
        DateTime firTime;
        DateTime ndTime;
        // Always starts from paid orders; each search type also sets Session["Type"] to pick the
        // join getFukuan uses.
        string str = " state='pay' ";
        if (ddlstate.SelectedValue != null && txtcontent.Text != null && ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
        {
            switch (ddlstate.SelectedValue.ToString())
            {
                case "1":
                    Session.Add("Type",false);
                    // Single quotes are doubled for the SQL literal, and the trailing % makes a
                    // prefix match.
                    str += " and Username like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                    break;
                case "2":
                    Session.Add("Type", false);
                    str += " and Email like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                    break;
                case "3":
                    Session.Add("Type", false);
                    try
                    {
                        // On non-numeric input an error is shown and no Id condition is added.
                        str += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
                    }
                    catch (Exception)
                    {
                        SetError("订单编号输入格式错误");
                    }
                    break;
                case "4":
                    try
                    {
                       Session.Add("Type", true);
                        // Matches a team id on either the detail row (teamid) or the order
                        // (team_id).
                        str += @" and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + @") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
                    }
                    catch (Exception)
                    {
                        SetError("项目编号输入格式错误");
                    }
                    
                    break;
                case "5":
                    try
                    {
                        Session.Add("Type", false);
                        // Keeps the text before the last "as", e.g. "123as45" becomes "123"; input
                        // without "as" makes Substring throw and the page redirects to itself.
                        str += " and Pay_id like '" + txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as")).Replace("'", "''") + "%' ";
                    }
                    catch (Exception)
                    {
                        SetError("交易单号输入格式错误");
                        Response.Redirect(Request.Url.ToString());
                        Response.End();
                        return;
                    }
                    break;
                case"6":
                     Session.Add("Type", false);
                     str += " and Express_no='" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "' ";
                     break;
                case "7":
                     Session.Add("Type", false);
                     str += " and [order].Mobile like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                     break;
            }
        }
        // Each date is checked on its own only to report a format error; the parsed values are not
        // used.
        if (firstTime != "")
        {
            try
            {
                firTime = Convert.ToDateTime(firstTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }

        }
        if (endTime != "")
        {
            try
            {
                ndTime = Convert.ToDateTime(endTime);
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }

        // The time range is applied only when both dates are given.
        if (firstTime !="" && endTime !="")
        {
            try
            {
                firTime = Convert.ToDateTime(firstTime);
                ndTime = Convert.ToDateTime(endTime);
            }
            catch (Exception)
            {
                
                SetError("您输入的时间格式不正确");
                // On a bad date the filter is saved without the time range.
                sqlWhere = str;
                return;
            }
            if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
            {
                // A posted hour narrows both ends to that hour, e.g. time=9 gives firstTime
                // 9:00:00 to endTime 9:59:59; without it the range covers whole days, 00:00:00 to
                // 23:59:59.
                str += " and (pay_time BETWEEN '" + firstTime.Replace("'", "''") + " " + Request.Form["time"].ToString().Replace("'", "''") + ":00:00' and '" + endTime.Replace("'", "''") + " " + Request.Form["time"].ToString().Replace("'", "''") + ":59:59'  ) ";
            }
            else
                str += " and (pay_time BETWEEN '" + firstTime.Replace("'", "''") + " 00:00:00' and '" + endTime.Replace("'", "''") + " 23:59:59'  ) ";
        }
        // Saved to ViewState so later pages keep the same filter.
        sqlWhere = str;
    }

}
