using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using System.Collections.Generic;
using Maticsoft.DBUtility;
using Utils;

namespace Maticsoft.Web.credit
{
    public partial class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockcredit blockcredit1;
        protected Maticsoft.Web.UserControls.blockcredittip blockcredittip1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected tuan.Web.UserControls.MyWebside MyWebside1;
        public string strpage;
        public Invite invitebll = new Invite();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Flow flowbll = new Flow();
        public Order orderbll = new Order();
        public Maticsoft.Model.Flow flowmodel = new Maticsoft.Model.Flow();
        public UserInfo userbll = new UserInfo();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();
        public List<Maticsoft.Model.Flow> flowlist = new List<Maticsoft.Model.Flow>();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public string pagenum = "1";
        /// <summary>
        /// Returns the buyer's username for the order, or an empty string when no order matches.
        /// </summary>
        public string Getname(string orderid)
        {
            string name = "";
            if (orderbll.GetOrderid(orderid) != null)
            {
                int userid = int.Parse(orderbll.GetOrderid(orderid).User_id.ToString());
                name = userbll.GetModel(userid).Username;
            }


            return name;
        }
        /// <summary>
        /// Links the team when the id resolves. Otherwise it links every team in the order's
        /// details, numbered from 1, and overwrites the detaillist field.
        /// </summary>
        public string GetTeam(string id, string orderid)
        {
            string txtshowteam = "";
            Maticsoft.Model.Team teamMode = new Maticsoft.Model.Team();
            Maticsoft.BLL.Team teamBll = new Maticsoft.BLL.Team();
            teamMode = teamBll.GetModel(Convert.ToInt32(id));
            if (teamMode != null)
            {
                return "<a href='../team.aspx?id=" + teamMode.Id + "' target=_blank>" + teamMode.Title + "</a>";
            }
            else
            {
                detaillist = detailbll.Searchorderdetail(Convert.ToInt32(orderid));
                int i = 0;
                foreach (Maticsoft.Model.orderdetail dt in detaillist)
                {
                    i = i + 1;
                    txtshowteam = txtshowteam + "<a href='../team.aspx?id=" + dt.Teamid + "' target=_blank>" + i + ":";
                    // A team that no longer exists still gets a numbered link with no title.
                    txtshowteam = txtshowteam + (teamBll.GetModel(Convert.ToInt32(dt.Teamid)) == null ? "" : teamBll.GetModel(Convert.ToInt32(dt.Teamid)).Title);
                    txtshowteam = txtshowteam + "</a><br>";
                   
                }
                return txtshowteam;
            }

            
        }
        /// <summary>
        /// Loads the user, system record 1, and one page of up to 30 of the user's flow records.
        /// </summary>
        public void GetUserfee()
        {
            usermodel = userbll.Getusername(this.User.Identity.Name);
            sysmodel = sysbll.GetModel(1);
            int orders;
            flowlist = flowbll.SearchFlow(30, Convert.ToInt32(pagenum), "*", "Create_time desc", "User_id=" + userbll.Getuserid(this.User.Identity.Name) + "", out orders);
            if (flowlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else if (orders >= 30)
            {
                // The threshold is inclusive, so exactly 30 records already produce a page bar,
                // unlike the coupon list.
                strpage = flowbll.GetflowPageStr(orders, Convert.ToInt32(pagenum), 30);
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            MyWebside1.Select = "credit";
            // Checked before base.OnLoad. Redirect ends the response, so nothing below runs for
            // anonymous visitors.
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
           
            base.OnLoad(e);
            if (Request["pgnum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();

                }
                else
                {
                    // A non-numeric pgnum keeps page 1 and records an error.
                    SetError("您输入的参数非法");
                }
            }
            GetUserfee();
        }
    }
}
