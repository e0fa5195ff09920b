using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Specialized;
using tuanWeb;
using Utils;

namespace Maticsoft.Web.order
{
    public class pay : FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public SystemConfig sysconfig = new SystemConfig();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public NameValueCollection _system = new NameValueCollection();

        protected Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public string money;

        public string pcat;

        public string pd_FrpId;

        public string Pdesc;

        public string Pid;

        public string orderid;
        public string service;

        public string Amt;
        public void GetMoney(string orderid)
        {
            ordermodel = orderbll.GetModel(Convert.ToInt32(orderid));
            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            model = teambll.GetModel(Convert.ToInt32(ordermodel.Team_id));
            Maticsoft.Model.UserInfo userModel = new Maticsoft.BLL.UserInfo().GetModel(ordermodel.User_id);
            service = ordermodel.Service;
            if (userModel.Money < ordermodel.Origin)
            {
                money = (ordermodel.Origin - userModel.Money).ToString();
                Amt = (ordermodel.Origin - userModel.Money).ToString();
            }
            else
            {
                money = (userModel.Money - (userModel.Money - ordermodel.Origin)).ToString();
                Amt = (userModel.Money - (userModel.Money - ordermodel.Origin)).ToString();
            }
            if (model != null)
            {
                Pid = "订单编号:" + orderid + "-" + model.Product;
                pcat = model.Team_type;
                Pdesc = model.Detail;
            }

        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _system = sysconfig.GetSystem();
            if (!User.Identity.IsAuthenticated || User.Identity.Name == "")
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
            if (Request.Form["pay"] == ("使用账户余额支付"))
            {
                if (!User.Identity.IsAuthenticated || User.Identity.Name == "")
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
                Response.Redirect("success.aspx?id="+ordermodel.Pay_id);
                Response.End();
            }
        }
    }
}
