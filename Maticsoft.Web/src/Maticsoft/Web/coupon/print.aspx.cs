/*
 * Loads a coupon for printing, named by the couponid request value, for the signed-in user only.
 * OnLoad sends visitors without a signed-in name to the login page, then GetCoupon fetches the
 * coupon and discards it unless the current user owns it. For an owned coupon it refills the
 * public user, team, partner and system model fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.coupon
{
    public class print : tuanWeb.FBasePage
    {
      protected HtmlForm form1;

      public Maticsoft.Model.Coupon couponmodel = new Maticsoft.Model.Coupon();
      public Maticsoft.BLL.Coupon couponbll = new Maticsoft.BLL.Coupon();
      public Maticsoft.Model.Partner parmodel = new Maticsoft.Model.Partner();
      public Maticsoft.BLL.Partner parbll = new Maticsoft.BLL.Partner();
      public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
      public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
      public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
      public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
      public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
      public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
      public void GetCoupon(string id)
      {
        couponmodel = couponbll.GetModel(id);
        // A coupon owned by another user becomes null, so the user, team, partner and system
        // fields keep their default empty instances.
        if (couponmodel != null && couponmodel.User_id != AsUser.Id)
        {
          couponmodel = null;
        }
        if (couponmodel != null)
        {
          usermodel = userbll.Getusername(UserName);
          teamodel = teambll.GetModel(Convert.ToInt32(couponmodel.Team_id));
          parmodel = parbll.GetModel(Convert.ToInt32(couponmodel.Partner_id));
          sysmodel = sysbll.GetModel(1);
        }
      }
      protected override void OnLoad(EventArgs e)
      {
        base.OnLoad(e);
        if (this.Page.User.Identity.IsAuthenticated == false || this.Page.User.Identity.Name == "")
        {
          // Redirect without an endResponse argument ends the response, so the coupon lookup below
          // is not reached.
          Response.Redirect("/account/Login.aspx");
        }
        // With no couponid, couponmodel stays a new empty Coupon rather than null.
        if (Request["couponid"] != null)
        {
          GetCoupon(Request["couponid"].ToString());
        }
      }
    }
}
