using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using tuanWeb;

public partial class WebPage_Dingdan_WeifuDingdan : OrderBBasePage
{
    public int pagenum = 0;
    protected string beginTime = "";
    protected string lasttime = "";
    protected string strTeamid = "";


    //数据访问类
    public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
    public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
    public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
    public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
    public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
    public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
    public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
    public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
    public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
    public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
    public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
    public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
    public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
    public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
    Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
    Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
    protected string param = string.Empty;

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        if (Request["Type"] != "")
        {
            Session["Type"] = Request["Type"];
        }
        getWeifu();
    }

    /// <summary>
    /// 编辑订单状态
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Loads the date-picker script used by the time range boxes.
        this.Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
        HeaderControl1.Select = tuanWeb.BasePage.order;
        // Marks an order as paid in cash. It acts only when the order exists and is still "unpay",
        // so reopening the link for a paid order does nothing. The cash flow is recorded before
        // the order is updated.
        if (Request["id"] != null && IsUnpaidOrder(Convert.ToInt32(Request["id"].ToString())))
        {
            SetSuccess("修改成功！");
            UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
            Updateorder(Convert.ToInt32(Request["id"].ToString()));
        }
        // Passed on unchanged in the detail links.
        param = Request["y"];
        if (Request.QueryString["delete"] != null)
        {
            // A missing "teamid" converts to 0, which takes the multi-item delete path.
            deleteOrder(Convert.ToInt32(Request["teamid"]), Int32.Parse(Request.QueryString["delete"].ToString()));
            SetSuccess("删除成功！");
        }
        if (!this.Page.IsPostBack)
        {
            // A fresh visit drops the join type left by an earlier search.
            Session.Remove("Type");
            if (Request["pagenum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
                {
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }
            // Returning from a link that carries pagenum restores the filter saved by getWeifu. If
            // the session has expired, Session["sql"] is null and ToString throws.
            if (Request.QueryString["pagenum"] != null)
            {
                SqlWhere = Session["sql"].ToString();
                pagenum = Convert.ToInt32(Request.QueryString["pagenum"]);
                // When "type" is absent, the query value is null rather than "", so Type is set to
                // null.
                if (Request.QueryString["type"] != "")
                {
                    Session["Type"] = Request.QueryString["type"];
                }
            }
            else
            {
                setSqlWhere();
            }
        }
        // Compares against the filter button's caption. Pressing it rebuilds the filter from
        // scratch.
        if (Request["btnselect"] == "筛选")
        {
            Session.Remove("Type");
            setSqlWhere();
        }
        getWeifu();
    }


    /// <summary>
    /// Kept in ViewState across postbacks. The default lists only unpaid orders.
    /// </summary>
    public string SqlWhere
    {
        get
        {

            if (this.ViewState["sqlWhere"] != null)
            {
                return this.ViewState["sqlWhere"].ToString();
            }
            else
                return " State='unpay' ";
        }
        set
        {
            this.ViewState["sqlWhere"] = value;
        }
    }


    #region 变态删除订单
    /// <summary>
    /// A teamid of 0 means the order holds several items in orderdetail. Each item's card is
    /// released separately. Otherwise only the single team's card is released. The order is deleted
    /// in both cases, whether or not a card was found.
    /// </summary>
    private void deleteOrder(int teamid, int orderid)
    {
        Maticsoft.BLL.Order bllorder = new Maticsoft.BLL.Order();

        if (Utils.Helper.GetInt(teamid, 0) == 0)
        {
            detaillist = detailbll.Searchorderdetail(orderid);
            foreach (Maticsoft.Model.orderdetail item in detaillist)
            {
                cardmodel = cardbll.GetTeamid(Convert.ToInt32(item.Teamid), Convert.ToInt32(item.Order_id));
                if (cardmodel != null)
                {
                    // Zeroing the links and setting consume back to "N" frees the card from this
                    // order.
                    cardmodel.Team_id = 0;
                    cardmodel.Partner_id = 0;
                    cardmodel.consume = "N";
                    cardmodel.Order_id = 0;
                    cardbll.Update(cardmodel);
                }

            }
            bllorder.Delete(orderid);

        }
        else
        {
            cardmodel = cardbll.GetTeamid(teamid, orderid);
            if (cardmodel != null)
            {
                cardmodel.Team_id = 0;
                cardmodel.Partner_id = 0;
                cardmodel.Order_id = 0;
                cardmodel.consume = "N";
                cardbll.Update(cardmodel);
            }
            bllorder.Delete(orderid);
        }

    }
    #endregion

    #region 查询条件(钱币)
    /// <summary>
    /// Hour options 0-23 after a blank entry. The chosen value is posted as "time" and used by
    /// setSqlWhere to narrow the range to that hour.
    /// </summary>
    public string getTime()
    {
        StringBuilder shtml = new StringBuilder();
        shtml.Append("<option value=''></option>");
        for (int i = 0; i < 24; i++)
        {
            shtml.Append("<option value='" + i + "'>" + i + "</option>");
        }
        return shtml.ToString();
    }

    #endregion

    #region 搜索订单
    private void getWeifu()
    {
        // Saved so a later request carrying pagenum can restore the same filter.
        Session["sql"] = SqlWhere;
        StringBuilder shtml = new StringBuilder();
        StringBuilder dhtml = new StringBuilder();

        shtml.Append("<tr >");
        shtml.Append("<th width='40'>ID</th>");
        shtml.Append("<th class='xiangmu'>项目</th>");
        shtml.Append("<th width='70'>用户</th>");
        shtml.Append("<th width='30' nowrap>数量</th>");
        shtml.Append("<th width='50' nowrap>总款</th>");
        shtml.Append("<th width='50' nowrap>余付</th>");
        shtml.Append("<th width='50' nowrap>支付</th>");
        shtml.Append("<th width='30' nowrap>操作</th>");
        shtml.Append("</tr>");


        Maticsoft.Model.Team localteam = new Maticsoft.Model.Team();
        Maticsoft.BLL.Team localteambll = new Maticsoft.BLL.Team();
        Maticsoft.Model.UserInfo localuser = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo localuserbll = new Maticsoft.BLL.UserInfo();
        Maticsoft.BLL.Order localorderbll = new Maticsoft.BLL.Order();
        Maticsoft.Model.Order localorder = new Maticsoft.Model.Order();


        string strTable = "";
        Maticsoft.DBUtility.Pagers page = null;

        // Type true joins orderdetail so the team-id search can match the detail column "teamid".
        // Type false joins user so name and email searches work. The session value may be a bool
        // or the strings "True"/"False" from a link; any other string makes Convert.ToBoolean
        // throw.
        if (Session["Type"] != null)
        {
            if (Convert.ToBoolean(Session["Type"].ToString()))
            {
                strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";
                page = DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            else
            {
                strTable = "[order] left join [user] on [order].user_id=[user].id";
                page = DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, strTable, "", "");
            }
            // Kept so the same join is used after Type is cleared.
            Session.Add("strTable", strTable);

        }
        else if (Session["strTable"] != null)
        {
            page = DbHelperSQL.SelectByPager("[order].*", SqlWhere, "[order].create_time desc", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
        }
        else
        {

            page = DbHelperSQL.SelectByPager("*", SqlWhere, "create_time desc", pagenum, AspNetPager1.PageSize, "[order]", "", "");
        }
        if (page.MyData.Rows.Count > 0)
        {
            // Only rows whose order still loads increment the counter, so striping stays
            // alternating across skipped rows.
            int trcount = 0;
            for (int i = 0; i < page.MyData.Rows.Count; i++)
            {
                DataRow item = page.MyData.Rows[i];
                if (trcount % 2 != 0)
                {
                    dhtml.Append("<tr>");
                }
                else
                {
                    dhtml.Append("<tr class='alt'>");
                }


                dhtml.Append("<td>" + item["Id"].ToString() + "</td>");

                ordermodel = orderbll.GetModel(int.Parse(item["Id"].ToString()));
                if (ordermodel != null)
                {
                    localteam = localteambll.GetModel(ordermodel.Team_id);
                    // No single team means a multi-item order, listed item by item and numbered
                    // from 1. An item whose team is missing shows an empty title.
                    if (localteam == null)
                    {
                        detaillist = detailbll.Searchorderdetail(Convert.ToInt32(item["Id"].ToString()));
                        dhtml.Append("<td>&nbsp;");
                        int ii = 0;
                        foreach (Maticsoft.Model.orderdetail it in detaillist)
                        {
                            ii++;
                            dhtml.Append("(<a class='deal-title' href='../team.aspx?id=" + it.Teamid + "' target='_blank'>" + ii + ":" + (teambll.GetModel(Convert.ToInt32(it.Teamid)) != null ? teambll.GetModel(Convert.ToInt32(it.Teamid)).Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(it.Result) + "</font><font style='color:red'>(" + it.Num + "件)</font>" : "") + "</a>)<br>");

                        }
                        dhtml.Append("</td>");
                    }
                    else
                    {
                        dhtml.Append("<td>" + ordermodel.Team_id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + ordermodel.Team_id + "' target='_blank'>" + localteam.Title + "<font style='color:red'>" + Maticsoft.BLL.Order.Getbulletin(ordermodel.Result) + "</font></a>)</td>");
                    }

                    localuser = localuserbll.GetModel(ordermodel.User_id);
                    if (localuser != null)
                    {
                        dhtml.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(localuser.Email) + "<br/>" + HttpUtility.HtmlEncode(localuser.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + localuser.Mobile + "' class='ajaxlink'>短信</a></td>");

                    }
                    else
                    {
                        dhtml.Append("<td>&nbsp;</td>");

                    }
                    localorder = localorderbll.GetModel(int.Parse(item["Id"].ToString()));
                    dhtml.Append("<td>" + ordermodel.Quantity + "</td>");

                    string currency = "¥";
                    // Without system settings the currency cell is left blank.
                    if (ASSystem != null)
                    {
                        currency = ASSystem.Currency;
                    }
                    else
                    {
                        currency = "&nbsp;";
                    }

                    // Columns are total (Origin), balance used (Credit) and amount paid (Money).
                    dhtml.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Origin + "</td>");
                    dhtml.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Credit + "</td>");
                    dhtml.Append("<td><span class='money'>" + currency + "</span>" + ordermodel.Money + "</td>");
                    // The delete link carries teamid, pagenum and the join type, so OnLoad can
                    // pick the delete path and restore the list state.
                    dhtml.Append("<td class='op' nowrap><a href='/ajax/manage.aspx?action=orderview&orderview=" + item["Id"] + "&pagenum=" + pagenum + "&y=" + HttpUtility.UrlEncode(param) + "' class='ajaxlink'>详情</a>|<a ask='确定本单为现金付款?' href='Dingdan_WeifuDingdan.aspx?id=" + item["Id"] + "'>现金</a> |<a ask='确定删除本单吗?' href='Dingdan_WeifuDingdan.aspx?delete=" + item["Id"] + "&teamid=" + ordermodel.Team_id + "&pagenum=" + pagenum + "&type=" + HttpUtility.UrlEncode(Convert.ToString(Session["Type"])) + "' class=''>删除</a></td>");

                    dhtml.Append("</tr>");
                    trcount++;
                }
            }
        }
        AspNetPager1.RecordCount = page.TotalRecords;
        Literal1.Text = shtml.ToString();
        Literal2.Text = dhtml.ToString();
    }


    #endregion

    /// <summary>
    /// Doubles single quotes so the value stays inside a quoted literal: a'b becomes a''b. Null is
    /// returned as null.
    /// </summary>
    private static string SafeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    private bool IsUnpaidOrder(int id)
    {
        Maticsoft.Model.Order order = orderbll.GetModel(id);
        return order != null && order.State == "unpay";
    }

    /// <summary>
    /// Always starts from unpaid orders. A search field is applied only when both a type and text
    /// are given. Every branch records in Type which join getWeifu must use.
    /// </summary>
    public void setSqlWhere()
    {//筛选
        DateTime firstTimer;//首先初始化变量firstTimer
        DateTime endTimer;//接下来初始化变量endTimer
        string tempSqlWhere = " state='unpay' ";
        if (ddlstate.SelectedValue != null && txtcontent.Text != null)
        {
            if (ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
            {
                switch (ddlstate.SelectedValue.ToString())
                {
                    case "1":
                        Session.Add("Type", false);
                        tempSqlWhere += " and Username like '" + SafeSql(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                    case "2":
                        Session.Add("Type", false);
                        tempSqlWhere += " and Email like '" + SafeSql(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                    case "3":
                        Session.Add("Type", false);
                        try
                        {
                            // A non-integer order number reports an error and drops this clause.
                            // The rest of the filter is still built.
                            tempSqlWhere += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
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
                            tempSqlWhere += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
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
                            // Keeps the text before the last "as": "123as456" matches Pay_id like
                            // '123%'. Text without "as" gives LastIndexOf -1, Substring throws,
                            // and the page redirects.
                            tempSqlWhere += " and Pay_id like '" + SafeSql(txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as"))) + "%' ";
                        }
                        catch (Exception)
                        {
                            SetError("交易单号输入格式错误");
                            Response.Redirect(Request.Url.ToString());
                            Response.End();
                            return;
                        }
                        break;
                    case "6":
                        Session.Add("Type", false);
                        tempSqlWhere += " and Express_no='" + SafeSql(txtcontent.Text.ToString().Trim()) + "' ";
                        break;
                    case "7":
                        Session.Add("Type", false);
                        tempSqlWhere += " and [order].Mobile like '" + SafeSql(txtcontent.Text.ToString().Trim()) + "%' ";
                        break;
                }
            }
        }
        // Each box is parsed on its own so a bad date is reported even when only one is filled in.
        if (firstTime.Text != null && firstTime.Text != "")
        {
            try
            {
                firstTimer = Convert.ToDateTime(firstTime.Text);//赋值给变量firstTimer
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }
        if (endTime.Text != null && endTime.Text != "")
        {
            try
            {
                endTimer = Convert.ToDateTime(endTime.Text);//赋值给变量endTimer
            }
            catch (Exception)
            {
                SetError("您输入的时间格式不正确");
            }
        }
        // A range is added only when both dates are given. If either fails to parse, the filter is
        // saved without any date clause.
        if (firstTime.Text != null && endTime.Text != null)
        {
            if (firstTime.Text != "" && endTime.Text != "")
            {
                try
                {
                    firstTimer = Convert.ToDateTime(firstTime.Text);//赋值给变量firstTimer
                    endTimer = Convert.ToDateTime(endTime.Text);//赋值给变量endTimer
                }
                catch (Exception)
                {
                    SetError("您输入的时间格式不正确");
                    SqlWhere = tempSqlWhere;
                    return;
                }
                // With hour 9, the range runs from 9:00:00 on the first date to 9:59:59 on the
                // last date. Without an hour it covers whole days, 00:00:00 to 23:59:59.
                if (Request.Form["time"] != null && Request.Form["time"].ToString() != "")
                {
                    tempSqlWhere += " and (create_time BETWEEN '" + SafeSql(firstTime.Text) + " " + SafeSql(Request.Form["time"].ToString()) + ":00:00' and '" + SafeSql(endTime.Text) + " " + SafeSql(Request.Form["time"].ToString()) + ":59:59'  ) ";
                }
                else
                {
                    tempSqlWhere += " and (create_time BETWEEN '" + SafeSql(firstTime.Text) + " 00:00:00' and '" + SafeSql(endTime.Text) + " 23:59:59'  ) ";
                }
            }
        }
        SqlWhere = tempSqlWhere;
    }

    #region MyRegion
    /// <summary>
    /// 修改现金流
    /// </summary>
    /// <param name="id"></param>
    public void UpdadteFlow(int id)
    {
        ordermodel = orderbll.GetModel(id);
        if (System.Web.HttpContext.Current.User.Identity.Name != null)
        {
            flow.User_id = ordermodel.User_id;
            flow.Admin_id = userbll.Getuserid(System.Web.HttpContext.Current.User.Identity.Name.ToString());
            flow.Detail_id = id.ToString();
            flow.Direction = "expense";
            flow.Money = ordermodel.Origin;
            flow.Action = "cash";
            flow.Create_time = DateTime.Now;
            flowbll.Add(flow);
        }
        else
        {
            SetError("支付失败,请重新登录");
        }
    }

    /// <summary>
    /// 手动确认支付
    /// </summary>
    /// <param name="id"></param>
    public void Updateorder(int id)
    {
        ordermodel = orderbll.GetModel(id);
        teammodel = teambll.GetModel(ordermodel.Team_id);
        usermodel = userbll.GetModel(ordermodel.User_id);
        if (ordermodel != null)
        {
            if (teammodel != null)
            {
                if (teammodel.Delivery == "coupon")
                {
                    // The team is reloaded after UpdateNumber so Now_number includes this order's
                    // quantity before Team.istuan is checked.
                    Maticsoft.BLL.Order.UpdateNumber(ordermodel.Team_id, ordermodel.Quantity);
                    teammodel = teambll.GetModel(ordermodel.Team_id);
                    if (Maticsoft.BLL.Team.istuan(Convert.ToInt32(teammodel.Now_number.ToString()), Convert.ToInt32(teammodel.Min_number)))
                    {
                        // Issues one coupon and sends one SMS per unit. A quantity of 3 gives 3
                        // coupons. The same coupmodel object is reused, with a new random
                        // 12-character Id each time.
                        for (int i = 0; i < ordermodel.Quantity; i++)
                        {
                            coupmodel.Team_id = ordermodel.Team_id;
                            coupmodel.Order_id = id;
                            coupmodel.Type = "consume";
                            coupmodel.Credit = teammodel.Credit;
                            coupmodel.Consume = "N";
                            coupmodel.User_id = ordermodel.User_id;
                            coupmodel.Create_time = DateTime.Now;
                            coupmodel.Expire_time = teammodel.Expire_time;
                            coupmodel.Partner_id = teammodel.Partner_id;
                            coupmodel.Id = Utils.Helper.GetRandomString(12);
                            coupmodel.Secret = Utils.Utility.GetCouponpass();
                            coupbll.Add(coupmodel);
                            //修改项目结束时间
                            int int_Min_Number = teammodel.Min_number;
                            int int_Max_Number = teammodel.Max_number;
                            int int_Now_Number = teammodel.Now_number;
                            // Close_time and Reach_time are written only once: when the count
                            // reaches Max_number and Min_number respectively, and only if not
                            // already set.
                            if (int_Now_Number >= int_Max_Number)
                            {
                                if (teammodel.Close_time == null || teammodel.Close_time.ToString() == "")
                                {
                                    teambll.updateValue(ordermodel.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                                }
                            }
                            //到达人数时间写入
                            if (int_Now_Number >= int_Min_Number)
                            {
                                if (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == "")
                                {
                                    teambll.updateValue(ordermodel.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                                }
                            }
                            sysmodel = sysbll.GetModelByCache(1);
                            string sitename = "";
                            if (sysmodel != null)
                            {
                                sitename = sysmodel.sitename;
                            }
                            List<string> mblist = new List<string>();
                            usermodel = userbll.GetModel(ordermodel.User_id);
                            if (usermodel != null)
                            {
                                mblist.Add(usermodel.Mobile);
                                string message = sitename + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                                Maticsoft.BLL.Order.SendSMS(mblist, message);

                            }
                        }
                    }

                }
            }
            else
            {
                // With no single team, the order is treated as multi-item. Counts and times are
                // updated per detail line, and no coupons are issued.
                detaillist = detailbll.Searchorderdetail(ordermodel.Id);
                foreach (Maticsoft.Model.orderdetail it in detaillist)
                {
                    Maticsoft.BLL.Order.UpdateNumber(Convert.ToInt32(it.Teamid), Convert.ToInt32(it.Num));
                    teammodel = teambll.GetModel(Convert.ToInt32(it.Teamid));
                    //修改项目结束时间
                    int int_Min_Number = teammodel.Min_number;
                    int int_Max_Number = teammodel.Max_number;
                    int int_Now_Number = teammodel.Now_number;
                    if (int_Now_Number >= int_Max_Number)
                    {
                        if (teammodel.Close_time == null || teammodel.Close_time.ToString() == "")
                        {
                            teambll.updateValue(it.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                        }
                    }
                    //到达人数时间写入
                    if (int_Now_Number >= int_Min_Number)
                    {
                        if (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == "")
                        {
                            teambll.updateValue(it.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                        }
                    }
                }

            }

            // Runs for every existing order, including non-coupon teams where no count was
            // changed. This marks the order paid in cash by the current admin.
            ordermodel.State = "pay";
            ordermodel.Service = "cash";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);


        }

    }
    #endregion
}
