using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Text;
using System.Security.Cryptography;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.order
{
    public partial class success : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected HiddenField hidorderid;
        /// <summary>
        /// 0 means no pay record was found, 1 a pay record linked to an order, and 2 a pay record
        /// with no order.
        /// </summary>
        protected int type = 0;
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();

        public string teamid;
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public void Getorder(string orderid)
        {
            usermodel = userbll.Getusername(UserName);
            ordermodel = orderbll.GetModel(Convert.ToInt32(orderid));
            string paystatus = ordermodel.Pay_id;
            teamid = ordermodel.Team_id.ToString();

        }

        /// <summary>
        /// Returns a link to the team. If the team is gone, it lists the order's detail items
        /// numbered from 1, and an item whose team is also gone shows an empty title.
        /// </summary>
        public string GetTeam(string id, int orderid)
        {
            string txtshowteam = "";
            Maticsoft.Model.Team teamMode = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
            teamMode = teamBll.GetModel(Convert.ToInt32(id));
            if (teamMode != null)
            {
                return "<a href='/team.aspx?id=" + teamMode.Id + "'>" + teamMode.Title + "</a>";
            }
            else
            {
                detaillist = detailbll.Searchorderdetail(orderid);
                if (detaillist != null)
                {
                    int i = 0;
                    foreach (Maticsoft.Model.orderdetail dt in detaillist)
                    {
                        i = i + 1;
                        txtshowteam = txtshowteam + "<u><a href='/team.aspx?id=" + dt.Teamid + "'>" + i + ":";
                        txtshowteam = txtshowteam + (teamBll.GetModel(Convert.ToInt32(dt.Teamid)) == null ? "" : teamBll.GetModel(Convert.ToInt32(dt.Teamid)).Title);
                        txtshowteam = txtshowteam + "</a><br></u>";

                    }
                    return txtshowteam;

                }
                else
                {
                    return "";
                }
            }


        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string key = Utils.Helper.GetString(Request["id"], string.Empty);
            if (key != string.Empty)
            {
                Maticsoft.Model.Pay paymodel = new Maticsoft.BLL.Pay().GetModel(key);
                if (paymodel != null)
                {
                    if (paymodel.Order_id > 0)
                    {

                        hidorderid.Value = paymodel.Order_id.ToString();
                        Getorder(paymodel.Order_id.ToString());
                        type = 1;
                    }
                    else
                    {
                        type = 2;
                    }

                }
            }
            // Until a pay record is found, the page reloads every 20 seconds, so a payment
            // recorded later is picked up.
            if (type == 0)
            {
                this.Page.Header.Controls.Add(new LiteralControl("<META HTTP-EQUIV=\"Refresh\" content=\"20\">"));

            }

        }
    }
}
