using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Maticsoft.BLL;
using Maticsoft.DBUtility;

namespace tuanWeb
{
    public partial class Dingdan_cancel : OrderBBasePage
    {
        public Card cardbll = new Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
        public Coupon coupbll = new Coupon();
        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Order orderbll = new Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Team teambll = new Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public UserInfo userbll = new UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public orderdetail detailbll = new orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public PagedDataSource ds = new PagedDataSource();

        //分页参数
        public int pagenum = 0;
        /// <summary>
        /// Current page number kept in ViewState across postbacks. Reads as 1 until xiazai stores
        /// it.
        /// </summary>
        public int pages
        {
            get
            {
                if (ViewState["pages"] != null)
                    return Convert.ToInt32(ViewState["pages"].ToString());
                else
                    return 1;
            }
            set
            {
                ViewState["pages"] = value;
            }
        }
        /// <summary>
        /// Filter kept in ViewState across postbacks. Falls back to " 1=1 " so any appended clause
        /// can start with " and".
        /// </summary>
        public string sqlWhere
        {
            get
            {
                if (ViewState["sqlWhere"] != null)
                    return ViewState["sqlWhere"].ToString();
                else
                    return " 1=1 ";
            }
            set
            {
                ViewState["sqlWhere"] = value;
            }
        }
        public int j = 0;//要排序的起始序号
        protected string beginTime = "";
        protected string lasttime = "";
        private bool result = false;

        public Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
        public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
        protected string strTeamid = "";//全局合作商id
        public string title = "用户取消";
        /// <summary>
        /// 首页分页按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // Zero makes xiazai take the page from AspNetPager1.CurrentPageIndex instead of a
            // query-string value.
            pagenum = 0;
            if (Request["Type"] != "")
            {
                // Session["Type"] tells xiazai which table join to use for the filter. Only an
                // empty string is skipped here.
                Session["Type"] = Request["Type"];
            }
            getDingdan();
        }
        private void deleteOrder(int teamid,int orderid)
        {
            string msg = string.Empty;
            // An empty message means the delete succeeded. Any other text is shown as the error.
            msg = Utils.ActionHelper.Manager_DeleteOrder(orderid, AsUser.Id);
            if (msg == string.Empty)
            {
                SetSuccess(string.Format("订单ID:{0}删除成功", orderid));
            }
            else
            {
                SetError(msg);
            }
        }
        #region 取得订单列表
        private void getDingdan()
        {
            xiazai();
        }
        /// <summary>
        /// Builds a blank option plus hours 0 to 23. The chosen value comes back as the "time" form
        /// field that setSqlWhere uses as an hour of day.
        /// </summary>
        public string getTime()
        {
            StringBuilder time = new StringBuilder();
            time.Append("<option value=''></option>");
            for (int i = 0; i < 24; i++)
            {
                time.Append("<option value='" + i + "'>" + i + "</option>");
            }
            return time.ToString();
        }
        #endregion
 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Page.Header.Controls.Add(new LiteralControl("<script src='" + WebRoot + "upfile/js/datePicker/WdatePicker.js'></script>\r\n"));
            HeaderControl1.Select = order;
            // Only on a first load for an order still in state "cancel". The flow record is
            // written before Updateorder moves the order to "pay". After that the state check
            // fails, so a reload does not repeat either step.
            if (Request["id"] != null && !Page.IsPostBack && orderbll.GetModel(Convert.ToInt32(Request["id"].ToString())).State == "cancel")
            {
                UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                Updateorder(Convert.ToInt32(Request["id"].ToString()));
            }
            if (Request["pagenum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pagenum"].ToString()))
                {
                    // A non-numeric value is reported, and pagenum stays 0, so the pager's own
                    // index is used.
                    pagenum = Convert.ToInt32(Request["pagenum"]);
                }
                else
                {
                    SetError("友情提示：参数非法");
                }
            }
            //删除订单
            if (Request.QueryString["delete"] != null)
            {
                // This runs before the list is built further down, so a deleted order is already
                // gone from the rows rendered on this request.
                deleteOrder(Convert.ToInt32(Request["teamid"]), Convert.ToInt32(Request.QueryString["delete"]));
            }
            if (!Page.IsPostBack)
            {
                // The lookup mode is cleared on a first load. It is restored below only when the
                // request carries pagenum, as the delete links do.
                Session.Remove("Type");   //去除团购券后台订单查找的Session值
                if (Session["teamid"] != null && Session["teamid"].ToString() != "")
                {
                    strTeamid = Session["teamid"].ToString();
                }
                if (Request.QueryString["pagenum"] != null)
                {
                    // Session["sql"] is written by xiazai on every listing. A link back from this
                    // page therefore restores the filter that produced it.
                    sqlWhere = Session["sql"].ToString();
                    pagenum = Convert.ToInt32(Request.QueryString["pagenum"]);
                    if (Request.QueryString["type"] != "")
                    {
                        Session["Type"] = Request.QueryString["type"];
                    }
                }
                else
                {
                    setSqlWhere();
                }
                getDingdan();
                Session.Remove("beginTime");
                Session.Remove("lastTime");
            }

            // The button's posted value identifies a filter request. The mode is cleared so
            // setSqlWhere picks the join again from the chosen search field.
            if (Request["btnselect"] == "筛选")    //单击非分页事件时判断有无该项，为分页事件设置状态
            {
                try
                {
                    Session.Remove("Type");
                    Session["teamid"] = Request.Form["teamid"];
                    setSqlWhere();

                    getDingdan();
                }
                catch (Exception)
                {
                    SetError("参数错误，请重新输入");
                }
            }
        }
        /// <summary>
        /// Rebuilds sqlWhere from the date, hour and keyword controls. The result always keeps the
        /// restriction to cancelled orders.
        /// </summary>
        public void setSqlWhere()
        {
            // Single quotes are doubled because the dates are pasted into SQL string literals.
            string firstTime1 = firstTime.Text.Replace("'", "''");//开始时间
            string endTime1 = endTime.Text.Replace("'", "''");//结束时间
            string where = string.Empty;

            if (where != string.Empty)
            {
                sqlWhere = where.Substring(4);
            }
            DateTime firstdttime, enddttime;
            // These checks only report a bad date. They do not stop the build; the combined check
            // below decides.
            if (firstTime1 != "")
            {
                try
                {
                    firstdttime = Convert.ToDateTime(firstTime1);
                }
                catch (Exception e)
                {
                    SetError("您输入的时间格式不正确");
                }

            }
            if (endTime1 != "")
            {
                try
                {
                    enddttime = Convert.ToDateTime(endTime1);
                }
                catch (Exception e)
                {
                    SetError("您输入的时间格式不正确");
                }

            }            
            // A date range is applied only when both ends are given. If either date fails to
            // parse, only the cancelled-state filter is kept and the keyword filter is dropped.
            if (firstTime1 != "" && endTime1 != "")
            {
                try
                {
                    firstdttime = Convert.ToDateTime(firstTime1);
                    enddttime = Convert.ToDateTime(endTime1);
                }
                catch (Exception e)
                {
                    SetError("您输入的时间格式不正确");
                    sqlWhere = " 1=1 and [order].State='cancel' " + where;
                    return;
                }
                // A numeric hour narrows both ends to that hour. For example, hour 9 gives
                // "<first> 9:00:00" through "<end> 9:59:59".
                if (Request.Form["time"] != null && Request.Form["time"].ToString() != "" && Utils.Utility.IsNum(Request.Form["time"].ToString()))
                {
                    // With result false, an order matches when either its creation time or its
                    // payment time falls in the range.
                    if (result)
                        where += " and  (pay_time BETWEEN '" + firstTime1 + " " + Request.Form["time"].ToString() + ":00:00' and '" + endTime1 + " " + Request.Form["time"].ToString() + ":59:59'  )  ";
                    else
                        where += " and (([order].Create_time BETWEEN '" + firstTime1 + " " + Request.Form["time"].ToString() + ":00:00' and '" + endTime1 + " " + Request.Form["time"].ToString() + ":59:59'  ) or (pay_time BETWEEN '" + firstTime1 + " " + Request.Form["time"].ToString() + ":00:00' and '" + endTime1 + " " + Request.Form["time"].ToString() + ":59:59'  ))  ";
                }
                else
                {
                    if (result)
                        where += " and  (pay_time BETWEEN '" + firstTime1 + " 00:00:00' and '" + endTime1 + " 23:59:59'  )  ";
                    else
                        where += " and (([order].Create_time BETWEEN '" + firstTime1 + " 00:00:00' and '" + endTime1 + " 23:59:59'  ) or (pay_time BETWEEN '" + firstTime1 + " 00:00:00' and '" + endTime1 + " 23:59:59'  ))  ";
                }    
            }
            // Each case stores in Session["Type"] the join xiazai needs. False joins [user] for
            // Username, Email and the other order columns. True joins [orderdetail], so an id
            // matches either the order's teamid or a detail line's team_id.
            if (ddlstate.SelectedValue != null && txtcontent.Text != null && ddlstate.SelectedValue.ToString() != "" && txtcontent.Text.ToString() != "")
            {

                switch (ddlstate.SelectedValue.ToString())
                {
                    case "1":
                        Session.Add("Type", false);
                        where += " and Username like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                    case "2":
                        Session.Add("Type", false);
                        where += " and Email like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                    case "3":
                        Session.Add("Type", false);
                        // Non-integer input is reported, and no id filter is added.
                        try
                        {
                            where += " and [order].Id=" + Convert.ToInt32(txtcontent.Text.ToString());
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
                            where += " and ((teamid=" + Convert.ToInt32(txtcontent.Text.ToString()) + ") or (team_id=" + Convert.ToInt32(txtcontent.Text.ToString()) + ")) ";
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
                            where += " and Pay_id like '" + txtcontent.Text.ToString().Substring(0, txtcontent.Text.ToString().LastIndexOf("as")).Replace("'", "''") + "%' ";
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
                        where += " and Express_no='" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "' ";
                        break;
                    case "7":
                        Session.Add("Type", false);
                        where += " and [order].Mobile like '" + txtcontent.Text.ToString().Trim().Replace("'", "''") + "%' ";
                        break;
                }
            }
            // Assigned last so that every path out of the switch, including a failed number parse,
            // still gets the cancelled-state restriction.
            sqlWhere = " 1=1 and [order].State='cancel' " + where;
        }
        #region 流水修改
        /// <summary>
        /// 修改流水状态
        /// </summary>
        public void UpdadteFlow(int id)
        {
            ordermodel = orderbll.GetModel(id);


            if (System.Web.HttpContext.Current.User.Identity.Name!=null)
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
       #region
        /// <summary>
        /// 更新订单
        /// </summary>
        public void Updateorder(int id)
        {
            ordermodel = orderbll.GetModel(id);
            if (ordermodel != null)
            {
                teammodel = teambll.GetModel(ordermodel.Team_id);
                int min;
                int max;
                int now;
                if (teammodel != null)
                   {
                       // The team is read again after UpdateNumber so that Now_number includes
                       // this order's quantity before the thresholds are compared.
                       Order.UpdateNumber(ordermodel.Team_id,ordermodel.Quantity);
                         teammodel = teambll.GetModel(ordermodel.Team_id);

                       // Coupons are issued only for coupon-delivery projects, and only when
                       // Team.istuan accepts the updated count against Min_number. One coupon is
                       // issued per unit of Quantity.
                       if (teammodel.Delivery=="coupon"&&Team.istuan(Convert.ToInt32(teammodel.Now_number.ToString()), Convert.ToInt32(teammodel.Min_number)))
                       {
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
                       // Each coupon gets a fresh 12-character random id and a generated secret.
                       coupmodel.Id = Utils.Helper.GetRandomString(12);
                       coupmodel.Secret = Utils.Utility.GetCouponpass();
                       coupmodel.Sms += 1;
                       coupbll.Add(coupmodel);

	                   min=teammodel.Min_number;
			           max=teammodel.Max_number;
			           now=teammodel.Now_number;
			           // Close_time and Reach_time are stamped only while still empty, so the
			           // first crossing of Max_number or Min_number is what gets recorded.
			           if(now >= max && (teammodel.Close_time==null || teammodel.Close_time.ToString() == "")){
                       teambll.updateValue(ordermodel.Team_id.ToString(),"Close_time",DateTime.Now.ToString());
				          }
			          //成功
			          if(now >= min && (teammodel.Reach_time==null || teammodel.Reach_time.ToString() == "")){
				          teambll.updateValue(ordermodel.Team_id.ToString(),"Reach_time",DateTime.Now.ToString());
			           }



                      sysmodel = sysbll.GetModelByCache(1);
                      List<string> mobile = new List<string>();

                    usermodel = userbll.GetModel(ordermodel.User_id);
                    // The SMS goes out only when the user exists. It carries the coupon just
                    // issued, so a quantity of 3 sends 3 messages.
                    if (usermodel != null)
                    {
                        mobile.Add(usermodel.Mobile);

                    string message =ASSystem.abbreviation+ "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                    Order.SendSMS(mobile, message);
                     }

                      }
                       }
                   }
                   else
                   {
                        // A missing team means the order spans several projects. Each detail line
                        // re-counts its own project by its Num, and no coupons are issued on this
                        // path.
                        detaillist = detailbll.Searchorderdetail(ordermodel.Id);
                       foreach (Maticsoft.Model.orderdetail detailmodel in detaillist)
                       {
                            Order.UpdateNumber(Convert.ToInt32(detailmodel.Teamid), Convert.ToInt32(detailmodel.Num));
                            teammodel = teambll.GetModel(Convert.ToInt32(detailmodel.Teamid));
                            min = teammodel.Min_number;
                            max = teammodel.Max_number;
                            now = teammodel.Now_number;
                            if (now >= max && (teammodel.Close_time == null || teammodel.Close_time.ToString() == "")){
                               teambll.updateValue(detailmodel.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                            }
                             if (now >= min && (teammodel.Reach_time == null || teammodel.Reach_time.ToString() == ""))
                             {
                                 teambll.updateValue(detailmodel.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                             }
                       }
                   }
                       
                // Setting State to "pay" is what stops OnLoad from running the flow and this
                // update again for the same id.
                ordermodel.State="pay";
                ordermodel.Service="cash";
                ordermodel.Admin_id = AsUser.Id;
                ordermodel.Pay_time=DateTime.Now;

               orderbll.Update(ordermodel);
                 
            }
            // Rebuilds the list so the order is shown in its new state.
            getDingdan();
        }
        #endregion
        #endregion
        #region 下载
        private void xiazai()
        {
            StringBuilder theader = new StringBuilder();
            StringBuilder tbody = new StringBuilder();

            // Saved so that delete links returning to this page can restore the same filter.
            Session["sql"] = sqlWhere;
            theader.Append("<tr >");
            theader.Append("<th width='40'>ID</th>");
            theader.Append("<th class='xiangmu'>项目</th>");
            theader.Append("<th width='70'>用户</th>");
            theader.Append("<th width='30' nowrap>数量</th>");
            theader.Append("<th width='50' nowrap>总款</th>");
            theader.Append("<th width='50' nowrap>支付方式</th>");
            theader.Append("<th width='50' nowrap>余付</th>");
            theader.Append("<th width='50' nowrap>支付</th>");  
            theader.Append("<th width='50' nowrap>递送</th>");
            theader.Append("<th width='30' nowrap>操作</th>");
            theader.Append("</tr>");
            UserInfo userbll = new UserInfo();
            Order orderbll = new Order();
            if (pagenum == 0)
            {
                pagenum = AspNetPager1.CurrentPageIndex;
            }
            Order order1bll = new Order();
            Maticsoft.BLL.Team teambll1 = new Team();
            string strTable = "";
            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            Maticsoft.DBUtility.Pagers dt = null;
            // Session["strTable"] outlives Session["Type"], which a first load clears. Later pages
            // therefore keep the join chosen by the last filter. With neither set, only [order] is
            // queried.
            if (Session["Type"] != null)
            {
                string type = Session["Type"].ToString();
                if (Convert.ToBoolean(Session["Type"].ToString()))
                {
                    strTable = "[order] left join [orderdetail] on([order].id=[orderdetail].order_id)";

                    dt = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "create_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }
                else
                {
                    strTable = "[order] left join [user] on [order].user_id=[user].id";
                    dt = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "[order].create_time DESC", pagenum, AspNetPager1.PageSize, strTable, "", "");
                }

                Session.Add("strTable", strTable);
            }
            else if (Session["strTable"] != null)
            {
                dt = DbHelperSQL.SelectByPager("[order].*", sqlWhere, "[order].create_time DESC", pagenum, AspNetPager1.PageSize, Session["strTable"].ToString(), "", "");
            }
            else
            {
                dt = DbHelperSQL.SelectByPager("*", sqlWhere, "create_time DESC", pagenum, AspNetPager1.PageSize, "[order]", "", "");
            }
            if (dt.MyData.Rows.Count > 0)
            {
                int i = 0;
                for (int d = 0; d < dt.MyData.Rows.Count; d++)
                {
                    DataRow dr = dt.MyData.Rows[d];
                    // i counts rendered rows, so the first row gets class 'alt' and the rows
                    // alternate from there.
                    if (i % 2 != 0)
                    {
                        tbody.Append("<tr>");
                    }
                    else
                    {
                        tbody.Append("<tr class='alt'>");
                    }

                    tbody.Append("<td>" + dr["Id"] + "</td>");
                    #region 通过订单号，检索项目是谁的
                    ordermodel = order1bll.GetModel(Convert.ToInt32(dr["Id"]));

                    if (ordermodel != null)
                    {
                        model = teambll1.GetModel(ordermodel.Team_id);

          
                            if (model != null)
                            {
                                tbody.Append("<td>" + model.Id + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + model.Id + "' target='_blank'>" + model.Title + "<font style='color:red'>"+Maticsoft.BLL.Order.Getbulletin(ordermodel.Result)+"</font></a>)</td>");
                            }
                            else
                            {
                                // Without a single team, each detail line is listed, numbered 1, 2
                                // and so on, with its quantity.
                                detaillist = detailbll.Searchorderdetail(int.Parse(dr["Id"].ToString()));
                                tbody.Append("<td>&nbsp;");
                                int f = 0;
                                foreach (Maticsoft.Model.orderdetail detailmodel in detaillist)
                                {
                                 f++;
                                 tbody.Append("(<a class='deal-title' href='../team.aspx?id=" + detailmodel.Teamid + "' target='_blank'>" + f + ":");
                                 tbody.Append(teambll.GetModel(Convert.ToInt32(detailmodel.Teamid)) == null ? "" : teambll.GetModel(Convert.ToInt32(detailmodel.Teamid)).Title + "<font style='color:red'>"+Maticsoft.BLL.Order.Getbulletin(detailmodel.Result)+"</font>" + "<font style='color:red'>(" + detailmodel.Num + "件)</font>");
                                tbody.Append("</a>)<br>");
                                
                                }

                                tbody.Append("</td>");
                            }
                        
                    #endregion
                    if (userbll.GetModelList("Id=" + ordermodel.User_id).Count > 0)
                    {
                        foreach (Maticsoft.Model.UserInfo usermodel in userbll.GetModelList("Id=" + ordermodel.User_id))
                        {
                            tbody.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + ordermodel.User_id + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(usermodel.Email) + "<br/>" + HttpUtility.HtmlEncode(usermodel.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + HttpUtility.HtmlAttributeEncode(usermodel.Mobile) + "' class='ajaxlink'>短信</a></td>");
                        }
                    }
                    else
                    {
                        tbody.Append("<td>&nbsp;</td>");
                    }

                    tbody.Append("<td>" + ordermodel.Quantity + "</td>");
                    tbody.Append("<td><span class='money'>¥</span>" + ordermodel.Origin + "</td>");
                    #region 支付方式
                    switch (ordermodel.Service.ToLower())
                    {
                        case "yeepay":
                            tbody.Append("<td><span class='money'>&nbsp;</span>易宝</td>");
                            break;
                        case "alipay":
                            tbody.Append("<td><span class='money'>&nbsp;</span>支付宝</td>");
                            break;
                        case "tenpay":
                            tbody.Append("<td><span class='money'>&nbsp;</span>财富通</td>");
                            break;
                        case "chinabank":
                            tbody.Append("<td><span class='money'>&nbsp;</span>网银</td>");
                            break;
                        case "credit":
                            tbody.Append("<td><span class='money'>&nbsp;</span>余额</td>");
                            break;
                        case "cash":
                            tbody.Append("<td><span class='money'>&nbsp;</span>线下</td>");
                            break;
                        case "chinamobilepay":
                            tbody.Append("<td><span class='money'>&nbsp;</span>中国移动</td>");
                            break;
                        default:
                            // Any service value outside the listed ones, including an empty one,
                            // is shown as unpaid.
                            tbody.Append("<td><span class='money'>&nbsp;</span>未支付</td>");
                            break;
                    }
                    #endregion
                    tbody.Append("<td><span class='money'>¥</span>" + ordermodel.Credit + "</td>");
                    tbody.Append("<td><span class='money'>¥</span>" + ordermodel.Money + "</td>");
                    //配送方式
                    if (ordermodel.Express == "N")
                    {
                        tbody.Append("<td>优惠券</td>");
                    }
                    else
                    {
                        if (ordermodel.Express_id != 0)
                        {
                            Maticsoft.Model.Category express = new Maticsoft.BLL.Category().GetModel(ordermodel.Express_id);
                            if (express != null)
                            {
                                tbody.Append("<td>" + express.Name + "<br>");
                                tbody.Append("</td>");
                            }
                            else
                            {
                                tbody.Append("<td></td>");
                            }
                        }
                        else
                        {
                            tbody.Append("<td></td>");
                        }
                    }
                    // The link carries pagenum and type so that, after the delete, OnLoad restores
                    // the same page and filter mode.
                    tbody.Append("<td><a ask='确定删除本单吗？' href='Dingdan_cancel.aspx?delete=" + ordermodel.Id + "&teamid=" + ordermodel.Team_id + "&pagenum=" + pagenum + "&type=" + Session["Type"] + "' class=''>删除</a></td>");
                    tbody.Append("</tr>");
                    i++;
                    }
                    
                }
            }
            // The total comes from the same filtered query, so the pager count matches the rows
            // shown.
            AspNetPager1.RecordCount = dt.TotalRecords;
            pages = pagenum;
            this.Literal1.Text = theader.ToString();
            this.Literal2.Text = tbody.ToString();

           
        }

        #endregion
    }
}
