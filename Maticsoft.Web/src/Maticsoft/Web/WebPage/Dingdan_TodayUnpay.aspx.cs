using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using Maticsoft.DBUtility;
using Utils;

namespace Maticsoft.Web.WebPage
{
    /// <summary>
    /// Lists orders created on the selected day, with cash-pay and delete links. A request carrying
    /// ?id= for an unpaid order is first turned into a cash payment.
    /// </summary>
    public class Dingdan_TodayUnpay :tuanWeb.OrderBBasePage
    {
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected Dingdan Dingdan1;
        protected UserControls_FooterControl FooterControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Literal Literal1;
        protected Literal Literal2;
        protected string state;
        protected HtmlInputText team_id;
        public string time;
        protected string type;
        protected string typeValue;
        protected HtmlInputText uemail;
        protected HtmlInputText uname;

        public Maticsoft.BLL.Coupon coupbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.Model.Coupon coupmodel = new Maticsoft.Model.Coupon();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        private Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
        private Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();

        /// <summary>
        /// Only the page index changes here; the filter comes from the fields and session values
        /// already loaded in OnLoad.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            getWeifu();
        }
        private void deleteOrder(int id)
        {
            // An empty string from Manager_DeleteOrder means success; any other text is shown as
            // the error message.
            string msg = ActionHelper.Manager_DeleteOrder(id, AsUser.Id);
            if (msg == string.Empty)
            {
                SetSuccess("删除成功！");
            }
            else
            {
                SetError(msg);
            }
        }
        /// <summary>
        /// Doubles each single quote so a value placed inside a quoted SQL literal stays inside it.
        /// For example, O'Neil becomes O''Neil. Null becomes an empty string. Numeric filters are
        /// not quoted, so they go through int parsing instead.
        /// </summary>
        private static string SafeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #region 时间下拉
        /// <summary>
        /// 获得时间
        /// </summary>
        /// <returns></returns>
        public string getTime()
        {
            // An empty first option followed by the hours 0 to 23 gives 25 options in all.
            StringBuilder builder = new StringBuilder();
            builder.Append("<option value=''></option>");
            for (int time = 0; time < 24; time++)
            {
                builder.Append("<option value='" + time + "'>" + time + "</option>");

            }
            return builder.ToString();
        }
        #endregion
        #region 获得未付款订单
        /// <summary>
        /// 获得未付款订单
        /// </summary>
        private void getWeifu()
        {
            // The "1=1" seed lets every optional filter below be appended with "and".
            string where = " 1=1 ";
            if (uname.Value != "")
            {
                where = where + "and username like '" + SafeSql(uname.Value) + "%'";
            }
            if (uemail.Value != "")
            {
                where = where + " and Email like '" + SafeSql(uemail.Value) + "%'";
            }
            if (team_id.Value != "")
            {
                // On non-numeric input TryParse leaves teamId at 0, so the filter becomes
                // Team_id=0 and no exception is thrown.
                int teamId;
                int.TryParse(team_id.Value, out teamId);
                where = where + " and Team_id=" + teamId + "";
            }
            // The day comes from the session. It must be a date string that SQL can join with "
            // 00:00:00" and " 23:59:59" to form the bounds of that day.
            string day = SafeSql(time);
            // filter keeps only the user, email and team conditions. A row matches if it has the
            // chosen state and was created that day, or if it was created that day but paid after
            // the day ended, so it was still unpaid at day end.
            string filter = where;
            where = where + " and State='" + SafeSql(typeValue) + "' and Create_time between '" + day + " 00:00:00' and '" + day + " 23:59:59'";
            where = "(" + where + ")or(" + filter + " and create_time between '" + day + " 00:00:00' and '" + day + " 23:59:59' and pay_time>'" + day + " 23:59:59')";
            StringBuilder builderTop = new StringBuilder();
            StringBuilder builderBottom = new StringBuilder();
            builderTop.Append("<tr >");
            builderTop.Append("<th width='40'>ID</th>");
            builderTop.Append("<th class='xiangmu'>项目</th>");
            builderTop.Append("<th width='70'>用户</th>");
            builderTop.Append("<th width='30' nowrap>数量</th>");
            builderTop.Append("<th width='50' nowrap>总款</th>");
            builderTop.Append("<th width='50' nowrap>余付</th>");
            builderTop.Append("<th width='50' nowrap>支付</th>");
            builderTop.Append("<th width='30' nowrap>操作</th>");
            builderTop.Append("</tr>");
            Maticsoft.Model.Team  team = new Model.Team();
            Maticsoft.BLL.Team br = new BLL.Team();
            Maticsoft.Model.UserInfo user = new Model.UserInfo();
            Maticsoft.BLL.UserInfo bu = new BLL.UserInfo();
            Maticsoft.BLL.Order bo = new BLL.Order();
            Maticsoft.Model.Order mo = new Model.Order();
            // Each order row is joined with its user, its own team and every orderdetail row with
            // that detail's team. An order with several details therefore comes back once per
            // detail.
            string ida = " (SELECT  orderdetail.Num, orderdetail.Teamid, orderdetail.Teamprice, Team.Title, Team_1.Title AS team_title, [Order].*, [User].Email,[User].Username FROM Team RIGHT OUTER JOIN [Order] LEFT OUTER JOIN [User] ON [Order].User_id = [User].Id ON Team.Id = [Order].Team_id LEFT OUTER JOIN Team AS Team_1 INNER JOIN orderdetail ON Team_1.Id = orderdetail.Teamid ON [Order].Id = orderdetail.Order_id) ttt1 ";
            // Sorting by Id descending keeps all joined rows of one order next to each other,
            // which the duplicate skip below depends on.
            Pagers pagers = DbHelperSQL.SelectByPager("*", where, " Id desc, pay_time desc ", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, ida, "", "");

            if (pagers.MyData.Rows.Count > 0)
            {
                int i = 0;
                // ido holds the Id of the order last rendered, with 0 meaning none yet. Later rows
                // with the same Id are skipped.
                int ido = 0;
                for (int id = 0; id < pagers.MyData.Rows.Count; id++)
                {
                    DataRow dr = pagers.MyData.Rows[id];
                    if (Convert.ToInt32(dr["Id"].ToString()) != ido)
                    {
                        // i counts rendered orders rather than joined rows, so the alternating row
                        // style switches once per order.
                        if (i % 2 != 0)
                        {
                            builderBottom.Append("<tr class='alt'>");
                        }
                        else
                        {
                            builderBottom.Append("<tr>");
                        }
                        builderBottom.Append("<td>" + dr["Id"].ToString() + "</td>");
                        ido = Convert.ToInt32(dr["Id"].ToString());
                        team = br.GetModel(int.Parse(dr["Team_id"].ToString()));
                        // No team matches the order's Team_id, so each detail's team is listed
                        // instead, numbered from 1. A detail whose team no longer exists shows an
                        // empty title.
                        if (team == null)
                        {
                            detaillist = detailbll.Searchorderdetail(Convert.ToInt32(dr["Id"].ToString()));
                            builderBottom.Append("<td>" + "&nbsp;");
                            int sf = 0;
                            foreach (Maticsoft.Model.orderdetail d in detaillist)
                            {
                                sf++;
                                builderBottom.Append("(<a class='deal-title' href='../team.aspx?id=" + d.Teamid + "' target='_blank'>" + sf + ":");
                                builderBottom.Append(teambll.GetModel(Convert.ToInt32(d.Teamid)) == null ? "" : teambll.GetModel(Convert.ToInt32(d.Teamid)).Title);
                                builderBottom.Append("</a>)<br>");
                            }
                            builderBottom.Append("</td>");
                        }
                        else
                        {
                            builderBottom.Append("<td>" + dr["Team_id"] + "&nbsp;(<a class='deal-title' href='/team.aspx?id=" + dr["Team_id"].ToString() + "' target='_blank'>" + team.Title + "</a>)" + "</td>");
                        }
                        user = bu.GetModel(int.Parse(dr["User_id"].ToString()));
                        if (user != null)
                        {
                            // Email and username are HTML-encoded. The mobile number goes into the
                            // SMS link as it is.
                            builderBottom.Append("<td><a href='/ajax/manage.aspx?action=userview&id=" + dr["User_id"] + "' class='ajaxlink'>" + HttpUtility.HtmlEncode(user.Email) + "<br/>" + HttpUtility.HtmlEncode(user.Username) + "</a>&nbsp;&raquo;&nbsp;<a href='/ajax/misc.aspx?action=sms&v=" + user.Mobile + "' class='ajaxlink'>短信</a></td>");
                        }
                        else
                        {
                            builderBottom.Append("<td>&nbsp;</td>");
                        }

                        mo = bo.GetModel(int.Parse(dr["Id"].ToString()));
                        builderBottom.Append("<td>" + dr["Quantity"] + "</td>");
                        // The yuan sign is used only when no system settings are loaded.
                        string currency = "¥";
                        if (ASSystem != null)
                        {
                            currency = ASSystem.Currency;
                        }
                        builderBottom.Append("<td><span class='money'>" + currency + "</span>" + dr["Origin"] + "</td>");
                        builderBottom.Append("<td><span class='money'>" + currency + "</span>" + dr["Credit"] + "</td>");
                        builderBottom.Append("<td><span class='money'>" + currency + "</span>" + dr["Money"] + "</td>");
                        // Both the cash and delete links go to Dingdan_Unpay.aspx, not to this
                        // page. The ask attribute holds the confirmation text.
                        builderBottom.Append("<td class='op' nowrap><a ask='确定本单为现金付款?' href='Dingdan_Unpay.aspx?id=" + dr["Id"] + "'>现金</a> &nbsp;&nbsp;<a href='Dingdan_Unpay.aspx?delete=" + dr["Id"] + "' class=''>删除</a></td>");
                        builderBottom.Append("</tr>");
                        i++;
                    }
                }
            }
            // The pager's record count comes from the pager's own total, not from the number of
            // rendered rows.
            this.AspNetPager1.RecordCount = pagers.TotalRecords;
            this.Literal1.Text = builderTop.ToString();
            this.Literal2.Text = builderBottom.ToString();
        }
        #endregion
        #region 页面转载
        /// <summary>
        /// Payment and delete actions run before the list is built, so the list already reflects
        /// them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only an order still in the "unpay" state is converted. Updateorder sets the state to
            // "pay", so repeating the same request records no second flow row and creates no
            // second set of coupons.
            if (Request["id"] != null && orderbll.GetModel(Convert.ToInt32(Request["id"].ToString())).State == "unpay")
            {
                SetSuccess( "修改成功！");
                // The flow row is written before the order is marked paid.
                UpdadteFlow(Convert.ToInt32(Request["id"].ToString()));
                Updateorder(Convert.ToInt32(Request["id"].ToString()));
            }
            if (Request.QueryString["delete"] != null)
            {
                deleteOrder(int.Parse(Request.QueryString["delete"].ToString()));
            }
            #region 解决刷新后查询条件消失的问题
            // State and time from the query string are copied into the session only when both are
            // non-empty, so the filter survives refreshes and pager postbacks. A state of "pay" is
            // labelled as paid orders; any other value is labelled as unpaid.
            if (Request.QueryString["state"] != null && Request.QueryString["time"] != null && Request.QueryString["state"].ToString() != "" && Request.QueryString["time"].ToString() != "")
            {
                if (Request.QueryString["state"].ToString() == "pay")
                {
                    type = "已付款订单";
                }
                else
                {
                    type = "未付款订单";
                }
                Session.Add("type", type);
                Session.Add("time", Request.QueryString["time"].ToString());
                Session.Add("typeValue", Request.QueryString["state"].ToString());
            }
            // The stored values are restored only when all three are present; otherwise time,
            // typeValue and type stay unset.
            if (Session["time"] != null && Session["typeValue"] != null && Session["type"] != null)
            {
                time = Session["time"].ToString();
                typeValue = Session["typeValue"].ToString();
                type = Session["type"].ToString();
            }

            #endregion
            this.HeaderControl1.Select = tuanWeb.BasePage.order;
            getWeifu();
        }


        #endregion

        /// <summary>
        /// 更新合作商表的flow表的记录
        /// </summary>
        /// <param name="id"></param>
        public void UpdadteFlow(int id)
        {
            // Writes one "expense" flow row of action "cash" for the order's Origin amount.
            // Admin_id is the id looked up from the logged-in user name.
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
        #region  从未付款转为已付款
        /// <summary>
        /// Marks the order as paid in cash by the current user. For a team delivered as coupons,
        /// one coupon and one SMS are created first for each unit of quantity.
        /// </summary>
        public void Updateorder(int id)
        {
            ordermodel = orderbll.GetModel(id);
            teammodel = teambll.GetModel(ordermodel.Team_id);
            usermodel = userbll.GetModel(ordermodel.User_id);
            if (teammodel != null)    //团购商品
            {
                if (teammodel.Delivery == "coupon")//电子券处理
                {
                    // For example, a quantity of 3 adds three coupons and sends three SMS
                    // messages, each with its own number and password.
                    for (int f = 0; f < ordermodel.Quantity; f++)
                    {
                        // The same coupmodel instance is refilled on every pass. Only Id, from a
                        // 12-character random string, and Secret change between Add calls, apart
                        // from Create_time.
                        coupmodel.Team_id = ordermodel.Team_id;
                        coupmodel.Order_id = id;
                        coupmodel.Type = "consume";
                        coupmodel.Credit = teammodel.Credit;
                        coupmodel.Consume = "N";
                        coupmodel.User_id = ordermodel.User_id;
                        coupmodel.Create_time = DateTime.Now;
                        coupmodel.Expire_time = teammodel.Expire_time;
                        coupmodel.Partner_id = teammodel.Partner_id;
                        coupmodel.Id = Helper.GetRandomString(12);
                        coupmodel.Secret = Utility.GetCouponpass();
                        coupbll.Add(coupmodel);
                        // Settings record 1 supplies the site name for the message; the name is
                        // empty if that record is absent.
                        sysmodel = sysbll.GetModelByCache(1);
                        string sitename = "";
                        if (sysmodel != null)
                        {
                            sitename = sysmodel.sitename;
                        }
                        List<string> listmobile = new List<string>();
                        listmobile.Add(usermodel.Mobile);
                        string smscontent = sitename + "项目：" + teammodel.Product + "，编号：" + coupmodel.Id + "，密码：" + coupmodel.Secret + "，有效期至：" + coupmodel.Expire_time.ToString("yyyy年MM月dd日");
                        Maticsoft.BLL.Order.SendSMS(listmobile, smscontent);//发送短信提示有优惠券
                    }
                }
            }
            // State, service, admin and pay time are written only after all coupons have been
            // created.
            ordermodel.State = "pay";
            ordermodel.Service = "cash";
            ordermodel.Admin_id = AsUser.Id;
            ordermodel.Pay_time = DateTime.Now;
            orderbll.Update(ordermodel);
        }
        #endregion
    }
}
