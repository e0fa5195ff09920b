using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Utils;
using System.Collections.Specialized;

namespace Maticsoft.Web.UserControls
{
    public class tuanmore3 : tuanWeb.FBasePage
    {
        protected blockask blockask1;
        protected blockbulletin blockbulletin1;
        protected blockbusiness blockbusiness1;
        protected tuan.Web.UserControls.blockcomment blockcomment1;
        protected blockflv blockflv1;
        protected blockinvite blockinvite1;
        protected blockshare blockshare1;
        protected blocksubscribe blocksubscribe1;
        protected blockvote blockvote1;
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected tuan.Web.UserControls.uc_Location uc_Location1;

        public tuanWeb.BaseUserControl baseuser = new tuanWeb.BaseUserControl();
        protected Maticsoft.Model.Team current = null;
        protected Maticsoft.Model.Team CurrentTeam = null;
        protected long curtimefix = 0;
        private string detail = "";
        protected long difftimefix = 0;
        protected int imageindex = 2;
        protected int offset = 0;
        protected NameValueCollection order = new NameValueCollection();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        protected List<Maticsoft.Model.Team> otherteams = new List<Maticsoft.Model.Team>();
        protected bool over = false;
        protected DateTime overtime = DateTime.Now;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected NameValueCollection partner = new NameValueCollection();
        protected int size = 0;
        public int sortorder = 0;
        protected tuanWeb.TeamState state = tuanWeb.TeamState.none;
        public string strtitle = "";
        protected NameValueCollection team = new NameValueCollection();

        protected int teamid = 0;
        //今日团购明細
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        protected string teamstatestring = String.Empty;
        protected int twoline = 0;

        protected NameValueCollection user = new NameValueCollection();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
          // A missing or non-positive id falls back to the base page's team. Only that fallback
          // records Session["teamid"].
          teamid = Helper.GetInt(Request["id"], 0);
          if (teamid > 0)
          {
            CurrentTeam = new Maticsoft.BLL.Team().GetModel(teamid);
          }else
          {
            CurrentTeam = base.CurrentTeam;
            if (CurrentTeam != null)
            {
              Session["teamid"] = CurrentTeam.Id;
            }
          }
          if (CurrentTeam != null)
          {
            //seo
            if (CurrentTeam != null)
            {
              // The meta description from Summary is added only when the site-wide Description is
              // empty. CRLF pairs are stripped so it fits on one line.
              if (ASSystem.Description == string.Empty)
              {
                this.Page.Header.Controls.Add(new LiteralControl("<meta name=\"description\" content=\"" + CurrentTeam.Summary.Replace("\r\n", "") + "\" />\r\n"));
              }
            }
            //end seo

            orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
            // Buy-once: warn while the team is below Max_number and the user has any order.
            if (CurrentTeam.Buyonce == "Y")//判断是否是仅限购买一次
            {
              if ((CurrentTeam.Now_number < CurrentTeam.Max_number) && orderlist.Count > 0)//已存在订单并且团购数量大于订单数量
              {
                SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
              }
            }
            else if (CurrentTeam.Buyonce == "N"
                            && (CurrentTeam.Now_number < CurrentTeam.Max_number)
                            && orderlist.Count != 0 && orderlist.Count >= CurrentTeam.Per_number
                            )
            {
              SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
            }
          }
          // Everything else runs only in the else branch, so a null team never reaches the code
          // below.
          if (CurrentTeam == null)
          {
            Response.End();
          }
          else
          {
            // This is inverted compared with the other pages: twoline is 1 when teamwhole is 0,
            // and 0 otherwise.
            twoline = ASSystem.teamwhole != 0 ? 0 : 1;
            //根据商家编号，得到商家信息
            Maticsoft.BLL.Partner p = new Maticsoft.BLL.Partner();
            // Both timestamps are scaled by 1000. difftimefix is End_time minus now, negative
            // after the end.
            curtimefix = Helper.GetTimeFix(DateTime.Now) * 1000;
            //截止日期和当前日期的比较
            difftimefix = Helper.GetTimeFix(CurrentTeam.End_time) * 1000 - curtimefix;
            part = p.GetModel(CurrentTeam.Partner_id);
            //获得该商家的信息
            partner = Helper.GetObjectProtery(part);
            //判断该团的状态
            state = GetState(CurrentTeam);
            //如果失败 或者 过期 ，不能购买
            if (state == tuanWeb.TeamState.fail || state == tuanWeb.TeamState.successtimeover || state == tuanWeb.TeamState.successnobuy)
            {
              over = true;
              //获得该团购的结束时间
              overtime = CurrentTeam.End_time;
            }
            // Any other state leaves teamstatestring empty.
            if (state == tuanWeb.TeamState.fail)
            {
              teamstatestring = "failure";
            }
            else if (state == tuanWeb.TeamState.successbuy || state == tuanWeb.TeamState.successtimeover)
            {
              teamstatestring = "success";
            }
            else if (state == tuanWeb.TeamState.successnobuy)
            {
              teamstatestring = "soldout";
            }
            if (CurrentTeam.Team_type == "seconds")
            {
              strtitle = "今日秒杀";
            }
            if (CurrentTeam.Team_type == "goods")
            {
              strtitle = "今日热销";
            }
            if (CurrentTeam.Team_type == "normal")
            {
              strtitle = "今日团购";
            }
            if (AsUser != null)
            {
              // This local named order hides the order field, hence the this.order below.
              Maticsoft.BLL.Order order = new Maticsoft.BLL.Order();
              List<Maticsoft.Model.Order> list = order.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");
              if (list.Count > 0)
              {
                this.order = Helper.GetObjectProtery(list[0]);
              }
            }
            //得到该团购的所有信息
            team = Helper.GetObjectProtery(CurrentTeam);
            // The Min_number > 0 guard keeps Convert.ToInt32 from throwing on infinity or NaN.
            // Example: Now=2, Min=5 gives size 76 and offset 2. Values above the minimum are not
            // capped.
            if (CurrentTeam.Min_number > 0)
            {
              size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
              offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
            }

            blockflv1.UpdateView(CurrentTeam);//视频
            blockshare1.UpdateView(CurrentTeam);//分享
            // The related-teams list excludes the current team's id.
            UpdateView(CurrentTeam.Id);//相关产品
          }
        }
        public string type(Maticsoft.Model.Team model)
        {
          string str = "";
          if (model.Team_type == "seconds")
          {
            str = "今日秒杀";
          }
          if (model.Team_type == "goods")
          {
            str = "今日热销";
          }
          if (model.Team_type == "normal")
          {
            str = "今日团购";
          }
          return str;
        }
        /// <summary>
        /// With ASSystem null or Sideteam 0, left stays 0. Then nothing is listed and blockask1 is
        /// not updated.
        /// </summary>
        public void UpdateView(int teamid)
        {
          int left = 0;
          if (ASSystem != null)
          {
            left = ASSystem.Sideteam;
          }
          if (left != 0)
          {
            string filter0 = " 1=1  ";
            if (CurrentCity != null)
            {
              filter0 += " and (City_id=" + CurrentCity.Id + " or city_id=0)";
            }
            // This is a verbatim string, so the line breaks become part of the SQL text. That is
            // harmless whitespace.
            string where = filter0 + @" and Team_type='normal'
                                                         and id<>" + teamid + @"
                                                        and Begin_time<='" + DateTime.Now + @"'
                                                        and end_time>='" + DateTime.Now + @"'";
            string fld = "*";
            string filter = "";
            // The empty order is passed on, so the ranking comes from the inner top-N query.
            string order = "";
            string strWhere = "(select top " + left + " * from team where " + where + " order by  sort_order desc,Begin_time desc,id desc ) as t1";
            DataTable dt = DbHelperSQL.SelectByFilter(fld, filter, order, strWhere);
            otherteams = new Maticsoft.BLL.Team().DataTableToList(dt);
            if (base.CurrentTeam != null)
            {
              // The ask section is hidden here (false).
              blockask1.UpdateView(base.CurrentTeam, false);
            }
          }
        }
    }
}
