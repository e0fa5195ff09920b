using System;
using Utils;

namespace tuan.Web.WebPage
{
    /// <summary>
    /// 当日订单(首页报表 ?time=&amp;state=pay 的已付款订单，列表同 Dingdan_Unpay.aspx)；?del= 删除一个订单(已付款的订单不能删除)
    /// </summary>
    public class Dingdan_Pay : Maticsoft.Web.WebPage.Dingdan_TodayUnpay
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int id = Helper.GetInt(Request.QueryString["del"], 0);
            if (id > 0)
            {
                string msg = ActionHelper.Manager_DeleteOrder(id, AsUser.Id);
                // Manager_DeleteOrder signals success with an empty string; any other value is the
                // message to show.
                if (msg == string.Empty)
                {
                    SetSuccess("订单ID" + id + "删除成功");
                }
                else
                {
                    SetError(msg);
                }
                // Return to the referring page so a refresh does not repeat the delete; the
                // fallback path drops the del query.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.AbsoluteUri : Request.Url.AbsolutePath);
                Response.End();
            }
        }
    }
}
