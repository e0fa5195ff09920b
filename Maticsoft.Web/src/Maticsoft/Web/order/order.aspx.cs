/*
 * Shows the signed-in user's orders 30 per page and builds the paging markup. OnLoad runs first:
 * it loads the site settings, works out whether reviews are on, sends anonymous visitors to the
 * login page, reads the page number, and cancels an unpaid order when both teamid and orderid are
 * in the query string. GetOrder then fills orderlist and strpage. GetTeam and Gettuan are public
 * helpers that work on one order each. They share the detaillist, teamId and sumResult fields, so
 * each call overwrites what the last one left there.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections.Specialized;

namespace Maticsoft.Web.order
{
    /// <summary>
    /// Lists the signed-in user's orders 30 per page, cancels unpaid orders passed by query string,
    /// and marks review status.
    /// </summary>
    public class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockaboutorder blockaboutorder1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected tuan.Web.UserControls.MyWebside MyWebside1;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();

        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.Model.orderdetail detailmodel = new Maticsoft.Model.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();

        protected Maticsoft.BLL.Userreview userreviewbll = new Maticsoft.BLL.Userreview();
        protected Maticsoft.Model.Userreview userreviewmodel = new Maticsoft.Model.Userreview();

        protected NameValueCollection _system = new NameValueCollection();
        protected SystemConfig sysmodel = new SystemConfig();

        /// <summary>
        /// Kept as a string that starts at "1". It is replaced only by a numeric pgnum and is
        /// converted with Convert.ToInt32 when the page is fetched.
        /// </summary>
        public string pagenum = "1";
        /// <summary>
        /// Holds the state filter after apostrophes are removed. GetOrderPageStr also receives it
        /// along with the page data.
        /// </summary>
        public string pay = "";

        /// <summary>
        /// 获取订单
        /// </summary>
        public void GetOrder()
        {
            int totalCount;
            Maticsoft.Model.UserInfo userInfo = new Maticsoft.Model.UserInfo();
            // Every query is limited to the current user's id and leaves out cancelled and
            // refunded orders. For user id 7 the filter starts as "User_id=7 and State!='cancel'
            // and State!='refund'".
            string str = "User_id=" + userbll.Getuserid(UserName) + " and State!='cancel' and State!='refund'";
            if (Request["pay"] != null && Request["pay"] != "")
            {
                // Apostrophes are stripped because pay is placed inside quotes in the filter.
                pay = Request["pay"].ToString().Replace("'", "");
                str += " and State='" + pay + "'";
            }

            // Asks for page pagenum with 30 rows, every column and an empty sort string.
            // totalCount gets the number of matches across all pages.
            orderlist = orderbll.SearchOrder(30, Convert.ToInt32(pagenum), "*", "", str, out totalCount);

            if (orderlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else
                if (totalCount >= 30)
                {
                    strpage = orderbll.GetOrderPageStr(totalCount, System.Convert.ToInt32(pagenum), 30, pay);
                }
        }
        /// <summary>
        /// Holds either the no-data message or the paging markup from GetOrder, and is null until
        /// one of them is set.
        /// </summary>
        public string strpage;

        /// <summary>
        /// 根据状态添加class
        /// </summary>
        /// <param name="s"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public string GetStyle(string s, string style)
        {
            string str = "";
            // Returns the class attribute only on an exact, case-sensitive match.
            // GetStyle("unpay", "unpay") gives "class='current'", and any other pair gives "".
            if (s == style)
            {
                str = "class='current'";
            }
            return str;
        }

        /// <summary>
        /// Keeps the last deal id that GetTeam or its detail loop resolved.
        /// </summary>
        public int teamId = 0;

        /// <summary>
        /// 获取团购项目
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetTeam(string id, string orderid)
        {
            // Reset on every call. It turns false only when this call finds a deal the user has
            // not reviewed.
            sumResult = true;
            int userid = userbll.Getuserid(UserName);
            string str = "";//字符串
            Maticsoft.Model.Team teammodle = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            // A non-numeric id makes Convert.ToInt32 throw before any lookup.
            teammodle = teambll.GetModel(Convert.ToInt32(id));
            if (teammodle != null)
            {
                teamId = teammodle.Id;
                str = "<a class='deal-title' href='/team.aspx?id=" + teammodle.Id + "' target='_blank' >" + teammodle.Title + "</a>";
                // Review status is shown only when reviews are enabled and result is false.
                if (!comResult || result == true)
                {
                    return str;
                }
                else
                {
                    if (userreviewbll.Exists(teammodle.Id, userid) > 0)
                    {
                        return str + "<p style='color:red;'>已评论</p>";
                    }
                    else
                    {
                        sumResult = false;
                        return str + "<p style='color:red;'>未评论</p>";
                    }
                }

            }
            else
            {
                // When the id does not resolve to a deal, the order's detail rows are listed
                // instead, each with a numbered link.
                detaillist = detailbll.Searchorderdetail(Convert.ToInt32(orderid));
                if (detaillist != null)
                {
                    int i = 0;
                    foreach (var a in detaillist)
                    {
                        i++;
                        str += "<a class='deal-title' href='../team.aspx?id=" + a.Teamid + "' target='_blank'>" + i + ":";
                        
                        // A detail whose deal no longer exists still gets a numbered link, but
                        // with an empty title.
                        str += teambll.GetModel(Convert.ToInt32(a.Teamid)) == null ? "" : teambll.GetModel(Convert.ToInt32(a.Teamid)).Title;

                        str += "</a><br>";
                        if ((comResult == true) && (result == false))
                        {
                            if (userreviewbll.Exists(Convert.ToInt32(a.Teamid), userid) > 0)
                            {
                                str += "<p style='color:red;'>已评论</p>";
                            }
                            else
                            {
                                str += "<p style='color:red;'>未评论</p>";
                                sumResult = false;
                            }
                        }
                        // After the loop, teamId holds the last detail's deal id.
                        teamId = Convert.ToInt32(a.Teamid);
                    }
                    return str;
                }
                else
                {
                    // With no detail list, only the unreviewed mark is returned, with no link, and
                    // sumResult stays true.
                    str = "";
                    return str + "<p style='color:red;'>未评论</p>";
                }
            }
        }

        /// <summary>
        /// 判断项目是否过期,或者已满足团购数量
        /// </summary>
        /// <param name="orderid">订单id</param>
        /// <param name="Id">项目id</param>
        /// <param name="pay">订单状态</param>
        /// <returns></returns>
        public bool Gettuan(int orderid, int Id, string pay)
        {
            // Returns true when a deal's end time has passed and the order is unpaid, or when the
            // deal has a nonzero cap that Now_number has reached. For example, with Max_number 100
            // and Now_number 100 the result is true whatever pay holds.
            bool boor = false;
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            if (Id != 0)
            {
                teammodel = teambll.GetModel(Id);
                // && binds tighter than ||, so the expiry test and the cap test are two separate
                // alternatives. A Max_number of 0 turns off the cap test.
                if (teammodel != null && (teammodel.End_time < DateTime.Now && pay == "unpay" || teammodel.Max_number != 0 && teammodel.Now_number >= teammodel.Max_number))
                {
                    boor = true;
                }
                return boor;
            }
            else
            {
                // Id 0 checks every deal in the order, and any one match makes the result true.
                // This overwrites the shared detaillist field.
                detaillist = detailbll.Searchorderdetail(orderid);
                foreach (var a in detaillist)
                {
                    teammodel = teambll.GetModel(Convert.ToInt32(a.Teamid));
                    if (teammodel != null && (teammodel.End_time < DateTime.Now && pay == "unpay" || teammodel.Max_number != 0 && teammodel.Now_number >= teammodel.Max_number))
                    {
                        boor = true;
                    }
                }
                return boor;
            }
        }
        /// <summary>
        /// Settings and comResult are loaded before rendering. The anonymous redirect happens
        /// before any order work. A cancel request is processed before GetOrder so the list already
        /// reflects it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The settings must be loaded before comResultValue reads navUserreview from them.
            _system = sysmodel.GetSystem();
            comResult = comResultValue();
            MyWebside1.Select = tuanWeb.BasePage.order;
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                // Response.Redirect(string) ends the response, so nothing below runs for anonymous
                // visitors.
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["pgnum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pgnum"].ToString()))
                {
                    // A non-numeric pgnum sets an error and leaves pagenum at 1.
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    SetError("您输入的参数非法");
                }
            }
            // A cancel runs only when both keys are present. A non-numeric value in either one
            // makes Convert.ToInt32 throw.
            if (Request["teamid"] != null && Request["orderid"] != null)
            {
                Delete(Convert.ToInt32(Request["teamid"]), Convert.ToInt32(Request["orderid"]));
            }
            // Runs after any cancel, so a cancelled order has already dropped out of the
            // cancel/refund filter.
            GetOrder();
        }
        /// <summary>
        /// 取消订单
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="orderid"></param>
        public void Delete(int teamid, int orderid)
        {

            // Only an order that exists and is still in the "unpay" state can be cancelled. Any
            // other state, or no order, gives the error message.
            ordermodel = orderbll.GetModel(orderid);
            if (ordermodel != null && ordermodel.State == "unpay")
            {
                // Ownership is checked against the signed-in user's id. The teamid passed in goes
                // to User_CancelOrder without being checked.
                if (ordermodel.User_id == AsUser.Id)
                {
                    Utils.ActionHelper.User_CancelOrder(ordermodel, teamid);
                    SetSuccess("友情提示：删除成功");
                }
                else
                {
                    SetError("友情提示：不可以删除其他人的订单");
                }
            }
            else
            {
                SetError("当前项目订单已付款或者不存在，无法删除");
            }
        }
        /// <summary>
        /// While true, GetTeam returns the deal links without any review marks.
        /// </summary>
        public bool result = false;
        /// <summary>
        /// Shows the outcome of the latest GetTeam call. It is true unless that call found at least
        /// one deal the user has not reviewed.
        /// </summary>
        public bool sumResult = true;
        /// <summary>
        /// Set from the settings on every load.
        /// </summary>
        public bool comResult = false;

        /// <summary>
        /// 判断是否开启评论功能
        /// </summary>
        /// <returns></returns>
        public bool comResultValue()
        {
            // This local variable hides the result field, so calling this method never changes the
            // field.
            bool result = false;
            // Reviews are on only when navUserreview is exactly "1". A missing key or any other
            // value leaves them off.
            if (_system["navUserreview"] != null && _system["navUserreview"].ToString() == "1")
            {
                result = true;
            }
            return result;
        }
    }
}
