using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Web.UserControls;
using System.Text;
using System.Collections.Generic;
using Maticsoft.Model;
using Maticsoft.BLL;
using Utils;


namespace Maticsoft.Web.coupon
{
    public class index : tuanWeb.FBasePage
    {
        protected Maticsoft.Web.UserControls.blockaboutcoupon blockaboutcoupon1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected Literal litlink;
        protected tuan.Web.UserControls.MyWebside MyWebside1;

        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.BLL.Coupon couponbll = new Maticsoft.BLL.Coupon();

        public List<Maticsoft.Model.Coupon> couponlist = new List<Maticsoft.Model.Coupon>();
        public string pagenum = "1";
        public string strpage;

        #region 绑定页面
        /// <summary>
        /// Loads one page of up to 30 of the current user's coupons whose Consume equals strconsum.
        /// For "expire" it loads coupons past Expire_time instead.
        /// </summary>
        public void Getcoupon(string strconsum)
        {
            int Total = 0;
            //待消费，已消费！
            string sqlwhere = string.Format(" User_id='{0}' and Consume='{1}'",
                userbll.Getuserid(UserName), (strconsum ?? string.Empty).Replace("'", "''"));
            // Replaces the Consume filter entirely, so expired coupons are listed whether or not
            // they were used.
            if (strconsum == "expire")
                sqlwhere = "User_id='" + userbll.Getuserid(UserName) + "' and Expire_time<GetDate()";
            this.couponlist = this.couponbll.SearchCoupon(30, Convert.ToInt32(this.pagenum), "*", "Create_time desc", sqlwhere,out Total);

            if (couponlist.Count == 0)
            {
                this.strpage = "对不起，没有相关数据";
            }
            else
            {
                // Page links appear only when there are more than 30 rows. Otherwise strpage stays
                // null.
                if (Total>30)
                {
                    this.strpage = couponbll.GettuanPageStr(Total, Convert.ToInt32(this.pagenum), 30, strconsum);
                }

            }
        }

        //绑定的团购
        public string GetTeam(string id)
        {
            // Returns the team title, or an empty string when no team has that id.
            string att = "";

            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            model = new Maticsoft.BLL.Team().GetModel(Convert.ToInt32(id));
            if (model != null)
            {
                att = model.Title;
            }

            return att;
        }

        #endregion 绑定页面


        protected override void OnLoad(EventArgs e)
        {
            MyWebside1.Select = "coupon";
            base.OnLoad(e);
            // Redirect ends the response, so anonymous visitors never reach the query.
            if (!Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["pgnum"] != null)
            {
                if (Utility.IsNum(Request["pgnum"].ToString()))
                {
                    this.pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    // A non-numeric pgnum keeps page 1 and records an error.
                    SetError("您输入的参数非法");
                }
            }

            // With no consum parameter, the unused coupons are listed.
            string strconsum = "N";
            StringBuilder sb = new StringBuilder();
            // A consum value other than Y, N or expire renders no tabs but is still used as the
            // Consume filter.
            if (Request["consum"] != null)
            {
                strconsum = Request["consum"].ToString();
                if (strconsum == "Y")
                {
                    sb.Append("<li><a href=\"index.aspx?consum=N\">未使用</a> </li>");
                    sb.Append("<li class='current'><a href=\"index.aspx?consum=Y\">已使用</a></li>");

                    sb.Append(" <li><a href=\"index.aspx?consum=expire\">已过期</a></li>"); 
                }
                else if (strconsum == "N")
                {
                    sb.Append("<li class='current'><a href=\"index.aspx?consum=N\">未使用</a> </li>");
                    sb.Append("<li ><a href=\"index.aspx?consum=Y\">已使用</a></li>");

                    sb.Append(" <li><a href=\"index.aspx?consum=expire\">已过期</a></li>"); 
                }
                else if (strconsum == "expire")
                {
                    sb.Append("<li><a href=\"index.aspx?consum=N\">未使用</a> </li>");
                    sb.Append("<li ><a href=\"index.aspx?consum=Y\">已使用</a></li>");

                    sb.Append(" <li class='current'><a href=\"index.aspx?consum=expire\">已过期</a></li>"); 
                }
            }
            else
            {
                sb.Append("<li class='current'><a href=\"index.aspx?consum=N\">未使用</a> </li>");
                sb.Append("<li ><a href=\"index.aspx?consum=Y\">已使用</a></li>");

                sb.Append(" <li><a href=\"index.aspx?consum=expire\">已过期</a></li>"); 
            }
            this.litlink.Text = sb.ToString();


            Getcoupon(strconsum);

        }
    }
}
