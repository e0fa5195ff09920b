using System;
using System.Text;
using System.Web;
using tuanWeb;
using Utils;

namespace Maticsoft.Web.biz
{
    /// <summary>
    /// 功能:商户下载本商户项目的优惠券列表
    /// </summary>
    public class down : FBasePage
    {
        /// <summary>
        /// Sends the team's coupons as an HTML table saved as an .xls attachment.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            NeedPartner();
            int partnerid = Helper.GetInt(GetCookie("partnerid"), 0);
            Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(Helper.GetInt(Request["id"], 0));
            // Rejects missing ids (read as 0) and teams that belong to another partner, so a
            // partner can export only its own coupons.
            if (team == null || team.Partner_id != partnerid)
            {
                SetError("该项目不存在！");
                Response.Redirect("index.aspx");
                return;
            }
            // Same rule as the coupon list: secrets appear only when partnerdown is 1.
            bool showsecret = ASSystem != null && ASSystem.partnerdown == 1;

            StringBuilder xmlstr = new StringBuilder();
            xmlstr.Append("<html><meta http-equiv=content-type content=\"text/html; charset=UTF-8\"><body><table border='1'>");
            xmlstr.Append("<tr><td>ID</td><td>编号</td><td>用户名</td><td>密码</td><td>开始日</td><td>到期日</td><td>状态</td></tr>");
            // Row counter starting at 1, separate from the coupon Id.
            int a = 1;
            foreach (Maticsoft.Model.Coupon model in new Maticsoft.BLL.Coupon().GetModelList(" Team_id=" + team.Id + " and Partner_id=" + partnerid))
            {
                Maticsoft.Model.UserInfo user = new Maticsoft.BLL.UserInfo().GetModel(model.User_id);
                xmlstr.Append("<tr><td>" + (a++) + "</td><td>" + model.Id + "</td>");
                xmlstr.Append("<td>" + (user != null ? user.Username : string.Empty) + "</td>");
                xmlstr.Append("<td>" + (showsecret ? model.Secret : "*******") + "</td>");
                xmlstr.Append("<td>" + (model.Start_time.HasValue ? model.Start_time.Value.ToString("yyyy-MM-dd") : string.Empty) + "</td>");
                xmlstr.Append("<td>" + model.Expire_time.ToString("yyyy-MM-dd") + "</td>");
                xmlstr.Append("<td>" + (model.Consume.ToUpper() == "Y" ? "已使用" : "未使用") + "</td></tr>");
            }
            xmlstr.Append("</table></body></html>");
            // Discards buffered output so the file holds only this table.
            Response.Clear();
            // The name is "coupon_", the team id, "_", today's date as yyyy-MM-dd, then ".xls". It
            // is URL-encoded as UTF-8 to keep the header ASCII.
            Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("coupon_" + team.Id + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", Encoding.UTF8));
            Response.ContentType = "Application/octet-stream";
            Response.Write(xmlstr.ToString());
            // Stops page rendering so no markup is appended to the file.
            Response.End();
        }
    }
}
