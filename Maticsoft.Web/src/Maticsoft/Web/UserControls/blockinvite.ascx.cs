using System;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using Maticsoft.DBUtility;
using System.Data.SqlClient;
using System.Data;
using Maticsoft.Model;
using Maticsoft.BLL;

namespace Maticsoft.Web.UserControls
{
    public class blockinvite : tuanWeb.BaseUserControl
    {
        /// <summary>
        /// Each control gets its own SystemConfig, so the shared "system" cache entry is what
        /// spares a file read per request.
        /// </summary>
        public SystemConfig sysmodel = new SystemConfig();
        private NameValueCollection _system = null;
        //区域状态
        protected bool visible_Invite;
        protected bool visible_Invite_Top;
        protected string value;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            getInvite();
            getInviteTop();
            getValue();
        }
        /// <summary>
        /// 显示第一栏邀请信息
        /// </summary>
        private void getInvite()
        {
            // The invite section shows only when a positive invite credit is configured.
            if (ASSystem != null && ASSystem.Invitecredit > 0)
            {
                visible_Invite = true;
            }
            else
            {
                visible_Invite = false;
            }
        }
        //读取邀请排行榜开关，是否显示邀请排行榜入口连接
        private void getInviteTop()
        {
            System.Collections.Specialized.NameValueCollection nvc = new System.Collections.Specialized.NameValueCollection();
            nvc=sysmodel.GetSystem();
            // Only the exact string "1" turns the ranking link on; a missing key gives false. A
            // null collection leaves the default false.
            if(nvc!=null)
            {
                if (nvc["displayInvite_Top"] == "1")
                {
                    visible_Invite_Top = true;
                }
                else
                {
                    visible_Invite_Top = false;
                }
            }
        }
        /// <summary>
        /// 显示邀请排行信息
        /// </summary>
        private void getValue()
        {
            StringBuilder buff = new StringBuilder();
            // Invite rows are counted per inviter and joined to user for the name, so users with
            // no invites never appear.
            string frmstr = " (select User_id,count(User_id) as num from Invite group by User_id)t1 inner join [user] on [user].Id=User_id  ";
            string orderstr="num desc ";
            string fieldstr="Username,num";
            // "1=1" applies no filter; only the order by num matters.
            DataTable dt = DbHelperSQL.SelectByFilter(fieldstr, "1=1", orderstr, frmstr);
            if (dt != null && dt.Rows.Count > 0)//返回有效数据
            {
                int num = 1;//排名
                buff.Append("<div id='andyscroll'>");
                buff.Append(" <div id='scrollmessage'  >");
                for (int i = 0; i < dt.Rows.Count; i++)//数据循环
                {
                    string username = dt.Rows[i]["Username"].ToString();
                    buff.Append(" <a>");
                    buff.Append("<div  class='top_title_left'>第" + num + "名</div>");
                    // Only the first two characters are shown, e.g. "alice" becomes "al****". A
                    // one-character name is shown whole before the mask.
                    buff.Append("<div class='top_title_center'>" + username.Substring(0, Math.Min(2, username.Length)) + "****</div>");
                    buff.Append("<div  class='top_title_right_Button'>" + dt.Rows[i]["num"].ToString() + "人</div>");
                    buff.Append("</a>");
                    num++;
                    // num starts at 1 and the loop stops after rank 20.
                    if (num > 20)
                    {
                        break;
                    }
                }
                buff.Append("</div>");
                buff.Append("</div>");
            }
            // value is an empty string when the query returns no rows.
            value = buff.ToString();
        }
    }
}
