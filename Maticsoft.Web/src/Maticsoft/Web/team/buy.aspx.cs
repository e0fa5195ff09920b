using System;
using System.Web;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// 单个项目购买(优惠券项目、秒杀项目)：购买数量在每人限购和项目总数之内，快递项目另填收货信息。
    /// 提交后订单放入 carcoupon 购物车(BLL.Order.AddProductToCar)，由 /order/check.aspx 生成订单；
    /// 未登录时先去登录或注册(Session["c"])，之后回到 /order/check.aspx
    /// </summary>
    public class buy : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlInputSubmit btnBuy;

        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        /// <summary>
        /// 快递项目需要填写收货信息
        /// </summary>
        public bool isexpress = false;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            teammodel = new Maticsoft.BLL.Team().GetModel(Helper.GetInt(Request["id"], 0));
            // On load the quantity is 1, so only availability is checked. Anonymous users (id 0)
            // skip the per-user limits.
            string error = teammodel == null ? "没有该项目" : CheckBuy(teammodel, AsUser == null ? 0 : AsUser.Id, 1);
            if (error != string.Empty)
            {
                SetError(error);
                // The redirect ends the response, so a null teammodel never reaches the lines
                // below.
                Response.Redirect("/index.aspx");
            }
            isexpress = teammodel.Delivery == "express";
            if (AsUser != null)
            {
                usermodel = AsUser;
            }
            SetTitle(teammodel.Title);
        }

        /// <summary>
        /// 提交购买：检查数量和收货信息，订单放入购物车后去确认
        /// </summary>
        protected void btnBuy_ServerClick(object sender, EventArgs e)
        {
            int quantity = Helper.GetInt(Request.Form["quantity"], 0);
            string realname = Helper.GetString(Request.Form["realname"], string.Empty).Trim();
            string mobile = Helper.GetString(Request.Form["mobile"], string.Empty).Trim();
            string address = Helper.GetString(Request.Form["address"], string.Empty).Trim();
            // teammodel comes from OnLoad, which runs before this postback event. Checking again
            // with the real quantity catches stock sold since the page was shown.
            string error = CheckBuy(teammodel, AsUser == null ? 0 : AsUser.Id, quantity);
            if (error == string.Empty && isexpress && (realname == string.Empty || mobile == string.Empty || address == string.Empty))
            {
                error = "友情提示：请填写收货人信息";
            }
            if (error != string.Empty)
            {
                SetError(error);
                Response.Redirect("buy.aspx?id=" + teammodel.Id);
            }
            Maticsoft.Model.Order order = new Maticsoft.Model.Order();
            order.Team_id = teammodel.Id;
            order.Quantity = quantity;
            order.Price = teammodel.Team_price;
            // Team_price 15 with quantity 4 gives 60.
            order.Origin = teammodel.Team_price * quantity;
            order.Express = isexpress ? "Y" : "N";
            // Free text is URL-encoded and the short fields lose ',' and '|', so none of them
            // carries those characters into the cart entry.
            order.Realname = HttpUtility.UrlEncode(realname);
            order.Mobile = mobile.Replace(",", "").Replace("|", "");
            order.Zipcode = Helper.GetString(Request.Form["zipcode"], string.Empty).Replace(",", "").Replace("|", "");
            order.Address = HttpUtility.UrlEncode(address);
            order.Remark = HttpUtility.UrlEncode(Helper.GetString(Request.Form["remark"], string.Empty));
            Maticsoft.BLL.Order.AddProductToCar(order);
            // The cart is filled before the login check, so the item survives the detour through
            // login.
            if (!IsLogin)
            {
                Session["c"] = "c";
                SetRefer("/order/check.aspx");
                Response.Redirect("/account/login.aspx");
            }
            Response.Redirect("/order/check.aspx");
        }

        /// <summary>
        /// 购买规则：项目在售(已开始、未结束、未卖光)，数量至少1件且不超过剩余数量，
        /// 仅限购买一次的项目不能重复购买，每人累计购买不超过限购数量(已付款的订单计入)。
        /// 返回错误信息，可以购买时为空
        /// </summary>
        public static string CheckBuy(Maticsoft.Model.Team team, int userid, int quantity)
        {
            // Max_number 0 means no total limit; Now_number at or above Max_number means sold out.
            if (team.Begin_time > DateTime.Now || team.End_time < DateTime.Now || (team.Max_number > 0 && team.Now_number >= team.Max_number))
            {
                return "该项目已过期或已卖光，不能支付！";
            }
            // With Max_number 100 and Now_number 98, quantity 2 passes and 3 fails.
            if (quantity <= 0 || (team.Max_number > 0 && team.Now_number + quantity > team.Max_number))
            {
                return "友情提示：您填写的数量不符合项目的数量或者数量不可以为空";
            }
            if (userid == 0)
            {
                return string.Empty;
            }
            int bought = 0;
            // bought sums the quantity of every order GetByUserid returns for this user and team.
            foreach (Maticsoft.Model.Order order in new Maticsoft.BLL.Order().GetByUserid(userid, team.Id))
            {
                bought += order.Quantity;
            }
            if (team.Buyonce == "Y" && bought > 0)
            {
                return "您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！";
            }
            // Per_number 0 means no per-person limit. With Per_number 5 and bought 3, quantity 3
            // gives 6 and is rejected.
            if (team.Per_number > 0 && bought + quantity > team.Per_number)
            {
                return "您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！";
            }
            return string.Empty;
        }
    }
}
