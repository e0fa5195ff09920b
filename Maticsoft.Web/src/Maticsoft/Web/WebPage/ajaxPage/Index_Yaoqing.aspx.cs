using System;
using System.Data;
using System.Data.SqlClient;
using Utils;
using Maticsoft.DBUtility;

namespace Maticsoft.Web.WebPage.ajaxPage
{
    /// <summary>
    /// 邀请详情：/ajax/manage.aspx?action=InviteView&amp;Id=&amp;pageIndex= 的对话框在 iframe 中打开本页，
    /// 分页列出用户 Id 邀请的用户及其购买、返利状态
    /// </summary>
    public class Index_Yaoqing : tuanWeb.HelpBBasePage
    {
        /// <summary>
        /// 邀请人ID
        /// </summary>
        protected int id;
        /// <summary>
        /// 当前页码
        /// </summary>
        protected int pageIndex;
        /// <summary>
        /// 总页数
        /// </summary>
        protected int pageCount;
        /// <summary>
        /// 当前页的被邀请人
        /// </summary>
        protected DataRow[] rows = new DataRow[0];
        private int pageSize = 10;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            id = Helper.GetInt(Request["Id"], 0);
            DataTable dt = DbHelperSQL.Query("select i.Other_user_id,u.Username,u.Email,i.Create_time,i.Buy_time,i.Pay,i.Credit from Invite i left join [User] u on u.Id=i.Other_user_id where i.User_id=@id order by i.Create_time desc",
                new SqlParameter("@id", id)).Tables[0];
            // Ceiling division with at least one page: 0 rows gives 1 page, and 25 rows give 3.
            pageCount = Math.Max((dt.Rows.Count + pageSize - 1) / pageSize, 1);
            // pageIndex is clamped to 1..pageCount, so 0 becomes 1 and 99 becomes the last page.
            pageIndex = Math.Min(Math.Max(Helper.GetInt(Request["pageIndex"], 1), 1), pageCount);
            int first = (pageIndex - 1) * pageSize;
            // The array holds the rows left on this page and is never negative in size. For 25
            // rows, page 3 gets 5.
            rows = new DataRow[Math.Max(Math.Min(pageSize, dt.Rows.Count - first), 0)];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = dt.Rows[first + i];
            }
        }

        /// <summary>
        /// 邀请状态：Y 已购买，C 已取消，其余未购买
        /// </summary>
        protected string GetPay(object pay)
        {
            string p = Convert.ToString(pay);
            return p == "Y" ? "已购买" : p == "C" ? "已取消" : "未购买";
        }
    }
}
