using System;
using System.Text;
using System.Web;

namespace Maticsoft.Web.WebPage
{
    public partial class YingXiao_ShujuXiazai_Youhui : tuanWeb.MarketBBasePage
    {
        /// <summary>
        /// 下载优惠券列表
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="consume"></param>
        private void downYouhui(string teamid, string consume)
        {
            StringBuilder xmlstr = new StringBuilder();
            // Only consume is checked for empty. teamid goes to int.Parse when the filter is
            // built, and int.Parse throws on a non-numeric value.
            if (consume == "")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_Youhui.aspx");
            }
            else
            {
                xmlstr.Append("<html>");
                xmlstr.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                xmlstr.Append("<body><table border='1'>");
                xmlstr.Append("<tr>");
                xmlstr.Append("<td>ID</td>");
                xmlstr.Append("<td align='left'>编号</td>");
                xmlstr.Append("<td>用户名</td>");
                xmlstr.Append("<td>密码</td>");
                xmlstr.Append("<td>开始日</td>");
                xmlstr.Append("<td>到期日</td>");
                xmlstr.Append("<td>状态</td>");
                xmlstr.Append("</tr>");
                int a = 1;
                // Consume values are quoted with single quotes doubled, so "Y,N" becomes 'Y','N',
                // and the last comma is dropped after the loop.
                string[] carr = consume.Split(new char[] { ',' });

                string carr2 = "";
                for (int i = 0; i < carr.Length; i++)
                {
                    carr2 = carr2 + "'" + carr[i].Replace("'", "''") + "',";
                }
                carr2 = carr2.Substring(0, carr2.Length - 1);
                Maticsoft.BLL.Coupon myconpon = new Maticsoft.BLL.Coupon();

                foreach (Maticsoft.Model.Coupon model in myconpon.GetModelList(" Team_id=" + int.Parse(teamid) + " and Consume in (" + carr2 + ")"))
                {
                    xmlstr.Append("<tr>");
                    xmlstr.Append("<td>" + (a++).ToString() + "</td>");
                    xmlstr.Append("<td align='left'>" + model.Id + "</td>");
                    // One user lookup is made per coupon row.
                    Maticsoft.Model.UserInfo memberitem = new Maticsoft.BLL.UserInfo().GetModel(model.User_id);
                    xmlstr.Append("<td>" + HttpUtility.HtmlEncode(memberitem.Username) + "</td>");
                    xmlstr.Append("<td>" + model.Secret + "</td>");
                    // Start_time is nullable and renders blank when unset. Expire_time is parsed
                    // from its string form and written as yyyy-MM-dd.
                    xmlstr.Append("<td>" + (model.Start_time.HasValue ? model.Start_time.Value.ToString("yyyy-MM-dd") : string.Empty) + "</td>");
                    xmlstr.Append("<td>" + DateTime.Parse(model.Expire_time.ToString()).ToString("yyyy-MM-dd") + "</td>");
                    // A Consume value other than Y or N writes no status cell.
                    if (model.Consume.ToUpper() == "Y")
                    {
                        xmlstr.Append("<td>已使用</td>");
                    }
                    if (model.Consume.ToUpper() == "N")
                    {
                        xmlstr.Append("<td>未使用</td>");
                    }
                    xmlstr.Append("</tr>");
                }
                xmlstr.Append("</table></body></html>");
                // Prior output is cleared so the file holds only the table. Response.End stops the
                // page from rendering afterwards.
                Response.ClearHeaders();
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("coupon_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(xmlstr.ToString());
                Response.End();
            }




        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request.HttpMethod == "POST")
            {
                // Only consume[] is checked here, so team_id is read as posted.
                if (Request.Form["consume[]"] != null)
                {
                    string teamid = Request.Form["team_id"].ToString();
                    string consume =  Request.Form["consume[]"].ToString();
                    downYouhui(teamid, consume);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    Response.Redirect("YingXiao_ShujuXiazai_Youhui.aspx");
                }

            }
        }
        protected UserControls_FooterControl FooterControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected tuan.Web.WebPage.UserControls.YingXiao YingXiao1;
    }
}
