using System;
using System.Collections.Generic;
using System.Linq;
using Maticsoft.BLL;
using Maticsoft.Model;
using tuanWeb;
using System.Collections.Specialized;


namespace Maticsoft.Web.UserControls
{
    public partial class team_view_seconds1 : tuanWeb.FBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // twoline is 0 when teamwhole is 0 and 1 for any other value.
            this.twoline = ASSystem.teamwhole == 0 ? 0 : 1;
            // Request["id"] is parsed with 0 as the default. Any id of 0 or below falls back to
            // the base page's current team.
            teamid = Utils.Helper.GetInt(Request["id"], 0);
            if (teamid > 0)
            {
                CurrentTeam = new Maticsoft.BLL.Team().GetModel(teamid);
            }
            else
            {
                CurrentTeam = base.CurrentTeam;
            }

            if (CurrentTeam != null)
            {
                // These are the signed-in user's orders for this team. The checks below compare
                // the number of orders, not the quantities bought.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);
                if (CurrentTeam.Buyonce == "Y")//一次性购买的项目 
                {
                    // Buy-once rule: warn only while the team is not full (Now_number <
                    // Max_number) and the user has any order at all. When Max_number is 0, this
                    // never fires for non-negative counts.
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && orderlist.Count > 0)
                    {
                        SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                    }
                }
                else if (CurrentTeam.Buyonce == "N")//能重复购买
                {
                    // Repeat-buy rule: warn once the user's order count reaches Per_number. Count
                    // != 0 means a user with no orders is never warned, even when Per_number is 0.
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && (orderlist.Count != 0 && orderlist.Count >= CurrentTeam.Per_number))
                    {
                        SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                    }
                }
            } 
            // Response.End normally ends the request by aborting the thread. The return keeps the
            // code below from using a null team in any case.
            if (CurrentTeam == null)
            {
                Response.End();
                return;
            }

            Maticsoft.BLL.Partner bll = new Maticsoft.BLL.Partner();

            // Both timestamps are GetTimeFix values scaled by 1000. difftimefix ends up as
            // End_time minus now, e.g. 90 left gives 90000. It goes negative after End_time.
            curtimefix = Utils.Helper.GetTimeFix(System.DateTime.Now) * 1000;
            difftimefix = Utils.Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
            difftimefix -= curtimefix;

            part = bll.GetModel(CurrentTeam.Partner_id);
            partner = Utils.Helper.GetObjectProtery(part);

            state = GetState(CurrentTeam);

            // On this page a sold-out team (successnobuy) is not marked over; the tuanmore pages
            // do mark it.
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                overtime = CurrentTeam.End_time;
            }

            // States not listed here, such as none, leave teamstatestring empty.
            if (state == TeamState.fail)
            {
                teamstatestring = "failure";
            }
            else if (state == TeamState.successbuy || state == TeamState.successtimeover)
            {
                teamstatestring = "success";
            }
            else if (state == TeamState.successnobuy)
            {
                teamstatestring = "soldout";
            }

            // Only these three Team_type values set a title. Any other value leaves strtitle
            // empty.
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
            // Before Begin_time the buy link only shows an alert, so the buy page is not linked
            // early.
            if (CurrentTeam.Begin_time > System.DateTime.Now)
            {
                buyUrl = "javascript: alert('秒杀还未开始...')";
            }
            else
            {
                buyUrl = "/team/buy.aspx?id=" + CurrentTeam.Id;
            }

            // Only for a signed-in user: the first unpaid order for this team fills order. With
            // none, order stays an empty collection.
            if (AsUser != null)
            {
                Maticsoft.BLL.Order bll2 = new Maticsoft.BLL.Order();
                List<Maticsoft.Model.Order> itemlist = bll2.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");
                if (itemlist.Count > 0)
                {
                    this.order = Utils.Helper.GetObjectProtery(itemlist[0]);
                }
            }

            this.team = Utils.Helper.GetObjectProtery(CurrentTeam);
            // The Min_number > 0 guard matters. With 0, the division gives infinity or NaN, and
            // Convert.ToInt32 throws. Example: Now=2, Min=5 gives size 76 and offset 2. The values
            // are not capped: Now=10, Min=5 gives 380 and 10.
            if (CurrentTeam.Min_number > 0)
            {
                size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
                offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble((5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number))))));
            }

            // All sidebars get CurrentTeam, which is non-null here. blockask is told to show its
            // ask section.
            blockflv1.UpdateView(CurrentTeam);
            blockask1.UpdateView(CurrentTeam, true);
            blockshare1.UpdateView(CurrentTeam);
            blockothersseconds1.UpdateView(CurrentTeam.Id);
        }



        protected int twoline = 0;
        protected int teamid = 0;

        protected long curtimefix = 0;
        protected long difftimefix = 0;
        protected TeamState state = TeamState.none;
        protected bool over = false;
        protected DateTime overtime = System.DateTime.Now;

        protected Maticsoft.Model.Team CurrentTeam = null;
        protected int size = 0;
        protected int offset = 0;
        protected string buyUrl = string.Empty;

        protected int imageindex = 2;
        protected string teamstatestring = string.Empty;

        public string strtitle = "";

        private string detail = "";

        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected NameValueCollection partner = new NameValueCollection();
        protected NameValueCollection team = new NameValueCollection();
        protected NameValueCollection user = new NameValueCollection();
        protected NameValueCollection order = new NameValueCollection();

        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
    }
}
