using System;
using System.Web;
using System.Collections.Specialized;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.shopcart;
using System.Data.SqlClient;
using tuanWeb;

namespace Maticsoft.Web.shopcart
{
    public partial class pay : FBasePage
    {
        public NameValueCollection _system = new NameValueCollection();
        public string orderid;

        public string pcat;
        public string pd_FrpId;
        public string service;

        public string Amt;
        public string money;
        public string Pdesc;
        public string Pid;

        public BLL.Order orderbll = new BLL.Order();
        protected Model.Order ordermodel = new Model.Order();
        public BLL.Team teambll = new BLL.Team();
        public BLL.UserInfo userbll = new BLL.UserInfo();
        public SystemConfig sysconfig = new SystemConfig();

        public void GetMoney(string orderid)
        {
            Model.Team teamModel = new Model.Team();
            ordermodel = orderbll.GetModel(Convert.ToInt32(orderid));
            teamModel = teambll.GetModel(Convert.ToInt32(ordermodel.Team_id));

            Model.UserInfo userModel = new BLL.UserInfo().GetModel(ordermodel.User_id);
            service = ordermodel.Service;
            decimal usermoney;
            if (userModel.Money < ordermodel.Origin)
            {
                usermoney = ordermodel.Origin - userModel.Money;
                money = usermoney.ToString();
                usermoney = ordermodel.Origin - userModel.Money;
                Amt = usermoney.ToString();
            }
            else
            {
                usermoney = userModel.Money - (userModel.Money - ordermodel.Origin);
                money = usermoney.ToString();

                Amt = (userModel.Money - (userModel.Money - ordermodel.Origin)).ToString();
            }
            Pid = ASSystem.abbreviation + "商品-订单编号" + ordermodel.Id;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysconfig.GetSystem();

            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }

            if (Request["orderid"] != null)
            {
                GetMoney(Request["orderid"].ToString());
                if (ordermodel.User_id != AsUser.Id)
                {
                    Response.Redirect("/account/Login.aspx");
                }
                orderid = Request["orderid"].ToString();
            }
            else
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["pd_FrpId"] != null)
            {
                pd_FrpId = Request["pd_FrpId"].ToString();
            }

            if (Request.Form["pay"] == "使用账户余额支付")
            {
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }

               
                if (Maticsoft.BLL.Order.isjudge(AsUser.Money, ordermodel.Origin))
                {
                    Maticsoft.BLL.Order.Updateorder(ordermodel.Pay_id, "0", "credit");
                }
                else
                {
                    SetError("您的账户余额不足");
                    Response.Redirect(Request.Url.AbsoluteUri);
                }
                 Response.Redirect("../order/success.aspx?id=" + orderbll.GetModel(Convert.ToInt32(Request["orderid"].ToString())).Pay_id);
                Response.End();
            }
        }
    }
}
