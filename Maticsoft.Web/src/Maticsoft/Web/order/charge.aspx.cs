using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.order
{
    public partial class charge :tuanWeb.FBasePage
    {
        public string service;
        public string Amt;
        public string Pid;
        public string money;
        public string orderid;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public string paytype = "";
        public string pd_FrpId;
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();

        /// <summary>
        /// Reads the system record with id 1. Pid is its abbreviation, "充值" and the fee, so
        /// abbreviation "A" and fee "50" give "A充值50". A missing fee adds nothing.
        /// </summary>
        public void GetMoney()
        {
            sysmodel = sysbll.GetModel(1);
            Pid = sysmodel.abbreviation + "充值" + money ;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Response.Redirect with one argument ends the response, so nothing below runs for
            // anonymous users.
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");

            }  
            // Request[] also looks beyond the query string. Absent values leave the fields null,
            // except paytype, which stays "".
            if (Request["fee"] != null)
            {
                money = Request["fee"].ToString();
            }
            if (Request["pd_FrpId"] != null)
            {
                pd_FrpId = Request["pd_FrpId"].ToString();
            }
            if (Request["orderid"] != null)
            {
                orderid = Request["orderid"].ToString();
            }
            if (Request["paytype"] != null)
            {
                paytype = Request["paytype"].ToString();
            }
           
            // Must follow reading "fee", since Pid and Amt are both built from money.
            GetMoney();
            Amt = money;
        }
    }
}
