using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.order
{
    /// <summary>
    /// 确认订单：把 carcoupon 购物车(/team/buy.aspx 放入)中的项目生成订单(注册、登录后也回到这里)，
    /// ?id= 为一个未付款订单：可用代金券(blockcard)，选择支付方式后去 pay.aspx；
    /// 没有 id 时列出用户未付款的订单
    /// </summary>
    public class check : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlInputSubmit btnPay;
        protected Maticsoft.Web.UserControls.blockcard blockcard1;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = null;
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public NameValueCollection _system = new NameValueCollection();
        public string strpage;
        public string pagenum = "1";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = new SystemConfig().GetSystem();
            // The Session flag and refer value make login return to this page. Response.Redirect
            // ends the request, so the code below always has a user.
            if (!IsLogin || AsUser == null)
            {
                Session["c"] = "c";
                SetRefer("/order/check.aspx");
                Response.Redirect("/account/login.aspx");
            }
            // Cart items are turned into orders before "id" is read. When any are created,
            // AddOrders redirects to the last one, and that request takes the id branch.
            AddOrders();
            int id = Helper.GetInt(Request["id"], 0);
            if (id > 0)
            {
                ordermodel = orderbll.GetModel(id);
                // A missing order, another user's order, or an order no longer unpaid all send the
                // user back to the index.
                if (ordermodel == null || ordermodel.User_id != AsUser.Id || ordermodel.State != "unpay")
                {
                    SetError("订单不存在");
                    Response.Redirect("index.aspx");
                }
                // If the team has been deleted, the empty Team is kept so the page can still
                // render.
                teammodel = new Maticsoft.BLL.Team().GetModel(ordermodel.Team_id) ?? teammodel;
                blockcard1.UpdateView(id);
            }
            else
            {
                // A non-numeric pgnum falls back to page 1.
                if (Utility.IsNum(Helper.GetString(Request["pgnum"], "1")))
                {
                    pagenum = Helper.GetString(Request["pgnum"], "1");
                }
                int count;
                // Thirty orders per page. The pager is built only when the count exceeds one page.
                orderlist = orderbll.SearchOrder(30, Convert.ToInt32(pagenum), "*", "Id desc", "User_id=" + AsUser.Id + " and State='unpay'", out count);
                if (orderlist.Count == 0)
                {
                    strpage = "对不起，没有相关数据";
                }
                else if (count > 30)
                {
                    strpage = orderbll.GetOrderPageStr1(count, Convert.ToInt32(pagenum), 30);
                }
            }
        }

        /// <summary>
        /// 购物车中的项目按购买规则生成未付款订单(运费按运费模板计)，清空购物车；
        /// 生成了订单时去确认最后一个
        /// </summary>
        private void AddOrders()
        {
            List<Maticsoft.Model.Order> list = Maticsoft.BLL.Order.GetCarData();
            if (list == null)
            {
                return;
            }
            // The cart is cleared before orders are made. An item that fails its check is dropped
            // rather than retried on the next visit.
            Maticsoft.BLL.Order.ClearCar();
            int last = 0;
            foreach (Maticsoft.Model.Order order in list)
            {
                Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(order.Team_id);
                // Each item is rechecked with CheckBuy. A failing item reports its error and is
                // skipped, and the others still go through.
                string error = team == null ? "没有该项目" : Maticsoft.Web.team.buy.CheckBuy(team, AsUser.Id, order.Quantity);
                if (error != string.Empty)
                {
                    SetError(error);
                    continue;
                }
                order.User_id = AsUser.Id;
                // Orders not sent by express take the buyer's mobile number.
                if (order.Express != "Y") order.Mobile = AsUser.Mobile;
                order.State = "unpay";
                order.Price = team.Team_price;
                order.Origin = team.Team_price * order.Quantity;
                order.Create_time = DateTime.Now;
                order.City_id = CurrentCity != null ? CurrentCity.Id : 0;
                order.Ip_Address = CookieHelper.GetCookieValue("gourl");
                order.Fromdomain = CookieHelper.GetCookieValue("fromdomain");
                // The order is saved first because the fare is calculated from its id.
                order.Id = orderbll.Add(order);
                order.Fare = ActionHelper.System_GetFare(order.Id, _system, string.Empty, 0);
                // The total includes the fare. For example, price 20 × quantity 3 + fare 10 gives
                // an Origin of 70.
                order.Origin += order.Fare;
                orderbll.Update(order);
                last = order.Id;
            }
            // Only the last order is opened. Earlier ones appear in the unpaid list.
            if (last > 0)
            {
                Response.Redirect("check.aspx?id=" + last);
            }
        }

        /// <summary>
        /// 选择支付方式：余额足够时用余额，否则用所选的在线支付；记下交易单号后去付款
        /// </summary>
        protected void btnPay_ServerClick(object sender, EventArgs e)
        {
            string service = "credit";
            // If the balance covers Origin, "credit" is used. Otherwise yeepay is chosen when a
            // bank code was posted, and the posted paytype is used when none was.
            if (AsUser.Money < ordermodel.Origin)
            {
                service = Request["pd_FrpId"] != null ? "yeepay" : Helper.GetString(Request["paytype"], string.Empty);
                if (service == string.Empty)
                {
                    SetError("请您选择支付方式");
                    Response.Redirect("check.aspx?id=" + ordermodel.Id);
                }
            }
            orderbll.updatebyservice(ordermodel.Id.ToString(), service, orderbll.Getorder(ordermodel.User_id, ordermodel.Team_id, ordermodel.Id), ordermodel.Origin);
            // The bank code is URL-encoded and passed through to pay.aspx.
            Response.Redirect("pay.aspx?orderid=" + ordermodel.Id + "&pd_FrpId=" + HttpUtility.UrlEncode(Helper.GetString(Request["pd_FrpId"], string.Empty)));
        }

        public string GetTeam(int id)
        {
            Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(id);
            return team == null ? string.Empty : team.Title;
        }
    }
}
