using System;
using System.Data;
using Utils;

namespace tuanWeb
{
    /// <summary>
    /// 订单管理页面基类
    /// </summary>
    public class OrderBBasePage : BBasepage
    {
        /// <summary>
        /// 获取订单的递送信息
        /// </summary>
        public string GetOrderExpress(object order_user_Category)
        {
            DataRowView row = (DataRowView)order_user_Category;
            string express = "快递";
            // An "N" express flag returns the coupon label before state is checked, so unpaid
            // orders get it too.
            if (row["express"].ToString() == "N")
            {
                return "优惠券";
            }
            // Carrier, tracking number and detail are appended only for paid orders, each skipped
            // when empty.
            if (row["state"].ToString() == "pay")
            {
                if (row["Category_name"].ToString() != string.Empty)
                {
                    express = express + "<br>" + row["Category_name"];
                }
                if (row["express_no"].ToString() != string.Empty)
                {
                    express = express + "<br>" + row["express_no"];
                }
                if (row["express_xx"].ToString() != string.Empty)
                {
                    express = express + "<br>" + row["express_xx"];
                }
            }
            return express;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!CheckUserAuth(order) && !IsSupper)
            {
                SetError("没有权限进行此操作");
                SetRefer();
                Response.Redirect(WebSiteHelper.GetReferUrl());
                // Ending the response stops the rest of the page from running after the redirect.
                Response.End();
            }
        }
    }
}
