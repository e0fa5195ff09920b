namespace Maticsoft.Web.UserControls
{
    using System;
    using System.Collections.Specialized;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Maticsoft.BLL;
    using Maticsoft.Model;
    using System.Collections.Generic;
    using tuanWeb;
    using Utils;
    using System.Web.UI;

    /// <summary>
    ///		team_view_goods 的摘要说明。
    /// </summary>
    public partial class team_view_goods1 : FBasePage
    {
        protected string buyUrl = string.Empty;
        protected Maticsoft.Model.Team CurrentTeam = null;
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        protected long curtimefix = 0;
        private string detail = "";
        protected long difftimefix = 0;
        protected int imageindex = 2;
        protected int offset = 0;
        protected NameValueCollection order = new NameValueCollection();
        protected bool over = false;
        protected DateTime overtime = DateTime.Now;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected NameValueCollection partner = new NameValueCollection();
        protected int size = 0;
        protected TeamState state = TeamState.none;
        public string strtitle = "";
        protected NameValueCollection team = new NameValueCollection();
        protected int teamid = 0;
        protected string teamstatestring = string.Empty;
        protected int twoline = 0;
        protected NameValueCollection user = new NameValueCollection();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            // A positive id in the query string picks the team. Otherwise the base page's current
            // team is used.
            teamid = Helper.GetInt(Request["id"], 0);
            if (teamid > 0)//传过来的id有效的有限选传过来的
            {
                CurrentTeam = new Maticsoft.BLL.Team().GetModel(teamid);
                // The header is given the same team, so it shows the requested team rather than
                // the default one.
                CHeaderControl1.CurrentTeam = CurrentTeam;
            }
            else
            {
                CurrentTeam = base.CurrentTeam;
            }
            if (CurrentTeam != null)
            {
                // This user's orders for this team drive the repeat-purchase checks below.
                orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), CurrentTeam.Id);

                if (CurrentTeam.Buyonce == "Y")
                {
                    // Buying only once: any existing order is an error, but only while the team is
                    // below Max_number.
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && orderlist.Count > 0)
                    {
                        SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                    }
                }
                else if (CurrentTeam.Buyonce == "N")
                {
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && orderlist.Count != 0)
                    {
                        // The limit counts orders, not quantities, against Per_number.
                        if (orderlist.Count >= CurrentTeam.Per_number)
                        {
                            SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                        }
                    }
                }
            }
            // Every later step dereferences CurrentTeam, so the response is ended here when no
            // team was found.
            if (CurrentTeam == null)
            {
                Response.End();
            }

            twoline = (ASSystem.teamwhole == 0) ? 0 : 1;
            Maticsoft.BLL.Partner partner_bll = new Maticsoft.BLL.Partner();
            curtimefix = Helper.GetTimeFix(DateTime.Now) * 1000;
            difftimefix = Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
            // This is the gap from now to End_time, scaled by 1000. It is negative once the end
            // time has passed.
            difftimefix = difftimefix - curtimefix;
            part = partner_bll.GetModel(CurrentTeam.Partner_id);
            partner = Helper.GetObjectProtery(part);
            state = GetState(CurrentTeam);
            // Only these two states mark the team as over. overtime keeps DateTime.Now in every
            // other state.
            if (state == TeamState.fail || state == TeamState.successtimeover)
            {
                over = true;
                overtime = CurrentTeam.End_time;
            }
            // teamstatestring stays empty for any state not listed here.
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
            // strtitle stays empty for team types other than these three.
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
            // Before Begin_time the buy link only shows an alert instead of going to the cart.
            if (CurrentTeam.Begin_time > DateTime.Now)
            {
                buyUrl = "javascript: alert('秒杀还未开始...')";
            }
            else
            {
                buyUrl = "/ajax/car.aspx?id=" + CurrentTeam.Id;
            }
            if (AsUser != null)
            {
                // These locals shadow the fields, so the field orderlist still holds the list
                // loaded earlier.
                Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
                List<Maticsoft.Model.Order> orderlist = orderbll.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");
                if (orderlist.Count > 0)
                {
                    // Only the first unpaid order is exposed. order stays empty when there is
                    // none.
                    order = Helper.GetObjectProtery(orderlist[0]);
                }
            }

            team = Helper.GetObjectProtery(CurrentTeam);
            //计算图片显示大小
            if (CurrentTeam.Min_number > 0)
            {
                // This scales a 190-wide bar by Now_number / Min_number, rounded up. For example,
                // 30 of 100 gives size 57 and offset 2. Neither is capped, so they grow past 190
                // and 5 once Now_number exceeds Min_number. The Min_number > 0 guard avoids
                // division by zero; otherwise both stay 0.
                size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
                offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
            }
            blockflv1.UpdateView(CurrentTeam);
            blockask1.UpdateView(CurrentTeam, true);  
            blockothersseconds1.UpdateView(CurrentTeam.Id);
        }
    }
}
