using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using System.Collections.Generic;
using tuanWeb;
using System.Collections.Specialized;


namespace Maticsoft.Web.shopcart
{
    /// <summary>
    /// Payment method step: picks balance or external payment for an order and forwards to
    /// pay.aspx.
    /// </summary>
    public class Service : FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected HiddenField hiorderid;
        protected HtmlTextArea txtremark;
        public string strpage;

        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public string pagenum = "1";
        public Maticsoft.BLL.orderdetail orderdebll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Card carbll = new Maticsoft.BLL.Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();
        protected decimal totalprice = new decimal(0);
        public string orderid = "A007";
        public string service = "";
        protected decimal fare = new decimal(0);

        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        protected Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.orderdetail orderdemodel = new Maticsoft.Model.orderdetail();
        public NameValueCollection _system = new NameValueCollection();
        public SystemConfig sysconfig = new SystemConfig();
        public bool falg = false;
        bool isRedirect = false;//是否需要自动跳转到支付界面
        protected bool payselectexpress = false;//指定需要选择配送方式
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // System settings are always read from the row with id 1.
            sysmodel = sysbll.GetModel(1);

            _system = sysconfig.GetSystem();
            if (_system["payselectexpress"] == "1")
            {
                payselectexpress = true;

            }




            // Redirect ends the response here, so nothing below runs for anonymous users.
            if (!Page.User.Identity.IsAuthenticated || (Page.User.Identity.Name == ""))
            {
                Response.Redirect("/account/Login.aspx");
            }


            // The post is recognised by the button's caption, so changing the caption text breaks
            // this check.
            if (Request.Form["btnadd"] == "确认订单，付款")
            {
                if (!IsLogin && UserName == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }

                // Takes the id from the posted hidden field; an empty or non-numeric value makes
                // Convert.ToInt32 throw.
                ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));

                ConfirmOrder();

            }

            // Reached after a failed ConfirmOrder too, so the page reloads the order named in the
            // query string.
            if (Request["orderid"] != null && Utility.IsNum(Request["orderid"].ToString()))
            {
                hiorderid.Value = Request["orderid"].ToString();
                ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                if (ordermodel != null)
                {
                    // Origin already includes fare (confirmation stores team total plus fare, e.g.
                    // 100 + 10 = 110). fare is kept only to show it separately.
                    totalprice = ordermodel.Origin;
                    fare = ordermodel.Fare;
                }
            }
        }


        public void ConfirmOrder()
        {

            Maticsoft.Model.Order om = new Maticsoft.Model.Order();
            Maticsoft.Model.UserInfo uifo = new Maticsoft.Model.UserInfo();
            uifo = userbll.GetModel(userbll.Getuserid(UserName));
            om = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
            // Only the owner of the order can confirm it; any other user gets "订单不存在".
            if (om != null && om.User_id == uifo.Id)
            {


                // A balance strictly below Origin needs external payment. An equal or larger
                // balance pays all of it as "credit" (balance 110, Origin 110 gives credit).
                if (uifo.Money < om.Origin)
                {
                    // A selected bank (pd_FrpId) takes precedence over paytype and always means
                    // yeepay.
                    if (Request["pd_FrpId"] != null)
                    {
                        service = "yeepay";
                    }
                    else
                    {
                        if (Request["paytype"] != null)
                        {
                            service = Request["paytype"].ToString();
                        }
                        else
                        {
                            service = "";
                        }
                    }
                    if (service == "")
                    {
                        SetError("请您选择支付方式");
                        return;
                    }

                    // The chosen service is stored on the order before pay.aspx is reached.
                    orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(om.User_id, om.Team_id, Convert.ToInt32(hiorderid.Value)), om.Origin);
                    Response.Redirect("pay.aspx?orderid=" + om.Id + "&pd_FrpId=" + Request["pd_FrpId"]);


                }
                else
                {
                    service = "credit";
                    orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(om.User_id, om.Team_id, Convert.ToInt32(hiorderid.Value)), om.Origin);
                    // pd_FrpId is passed on even for credit and may be empty.
                    Response.Redirect("pay.aspx?orderid=" + hiorderid.Value + "&pd_FrpId=" + Request["pd_FrpId"]);

                }
            }
            else
            {
                SetError("订单不存在");

            }

        }


        //初始化订单
        public void GetOrder()
        {
            Maticsoft.Model.UserInfo uifo = new Maticsoft.Model.UserInfo();
            ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));//通过id获取订单实体

        }


        public string GetTeam(string id)
        {
            // id must be numeric or Convert.ToInt32 throws. An unknown team gives an empty title.
            teamodel = teambll.GetModel(Convert.ToInt32(id));
            if (teamodel != null)
            {
                return teamodel.Title;
            }
            return "";
        }
    }

}
