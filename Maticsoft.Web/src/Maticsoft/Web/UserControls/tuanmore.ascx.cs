using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Specialized;
using tuanWeb;
using Maticsoft.Model;
namespace Maticsoft.Web.UserControls
{
    using Team = Maticsoft.Model.Team;
    public partial class tuanmore : tuanWeb.FBasePage
    {
        #region member
        public int sortorder = 0;
        public string strtitle = "";
        protected Team CurrentTeam =null;
        protected int teamid = 0;
        protected TeamState state = TeamState.none;
        protected string teamstatestring = string.Empty;
        protected bool over = false;
        protected DateTime overtime = DateTime.Now;
        protected Maticsoft.Model.Partner part = new Maticsoft.Model.Partner();
        protected System.Collections.Specialized.NameValueCollection partner = new System.Collections.Specialized.NameValueCollection();
        protected NameValueCollection team = new NameValueCollection();
        protected NameValueCollection user = new NameValueCollection();
        protected long curtimefix = 0;
        protected long difftimefix = 0;
        protected Team current = null;
        protected int imageindex = 2;
        public tuanWeb.BaseUserControl baseuser = new tuanWeb.BaseUserControl();
        protected NameValueCollection order = new NameValueCollection();
        protected int size = 0;
        protected int offset = 0;
        protected int twoline = 0;//当值为0时不需要
        private string detail = "";
        public Maticsoft.Model.Team teammodel = new Team();
        protected List<Team> otherteams = new List<Team>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public List<Order> orderlist = new List<Order>();//订单集合
        #endregion

        #region 页面产生
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            // A missing or non-positive id falls back to the base page's team. Only that fallback
            // records Session["teamid"].
            teamid = Utils.Helper.GetInt(this.Request["id"], 0);
            //根据传递过来的id加载定制的指定批发信息
            if (teamid > 0)
            {
                CurrentTeam = new Maticsoft.BLL.Team().GetModel(teamid);//从在bll中的设置得到相应team
            }
            else
            {
                CurrentTeam = base.CurrentTeam;//否则（id不对）加载进入该页面所在城市下的批发信息
                if (CurrentTeam != null)
                {
                    Session["teamid"] = CurrentTeam.Id;
                }
            }

            if (CurrentTeam != null)
            {
                // This reduces to: the team is set and ASSystem.Description is empty. Only then is
                // the Summary added as a meta description, with CRLF pairs removed. A null Summary
                // would throw here.
                if (!(CurrentTeam == null || !(ASSystem.Description == string.Empty)))
                {
                    this.Page.Header.Controls.Add(new LiteralControl("<meta name=\"description\" content=\"" + CurrentTeam.Summary.Replace("\r\n", "") + "\" />\r\n"));//meta中补充
                }

                // The order count for this user drives both purchase-limit warnings below.
                orderlist = this.orderbll.GetByUserid(this.userbll.Getuserid(this.UserName), CurrentTeam.Id);

                if (CurrentTeam.Buyonce == "Y")
                {
                    // Warns only while the team is below Max_number and the user already has an
                    // order.
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && orderlist.Count > 0)
                    {
                        SetError("您已经成功购买了本单产品，请勿重复购买，快去关注一下其他产品吧！");
                    }
                }
                else if (CurrentTeam.Buyonce == "N")
                {
                    // Warns once the user's order count reaches Per_number. Users with no orders
                    // are never warned.
                    if (CurrentTeam.Now_number < CurrentTeam.Max_number && orderlist.Count != 0 && orderlist.Count >= CurrentTeam.Per_number)
                    {
                        SetError("您购买本单产品的数量已经达到上限，快去关注一下其他产品吧！");
                    }
                }


            }
            // There is no return after Response.End. The code below relies on Response.End
            // stopping the request, otherwise End_time would be read from a null team.
            if (CurrentTeam == null)
            {
                Response.End();
            }

            this.twoline = Convert.ToInt32(ASSystem.teamwhole) == 0 ? 0 : 1;//twoline不是0就是1(0:显示绿条部分 1:不显示)
            Maticsoft.BLL.Partner partbll = new Maticsoft.BLL.Partner();
            // difftimefix becomes End_time minus now, both scaled by 1000. It is negative once the
            // team has ended.
            curtimefix = Utils.Helper.GetTimeFix(System.DateTime.Now) * 1000;//现在的时间转为到1970年的时间间隔（秒数*1000）
            difftimefix = Utils.Helper.GetTimeFix(CurrentTeam.End_time) * 1000;
            difftimefix -= curtimefix;

            part = partbll.GetModel(CurrentTeam.Partner_id);
            partner = Utils.Helper.GetObjectProtery(part);

            state = GetState(CurrentTeam);//传入参数CurrentTeam,返回TeamState(CurrentTeam);页面显示的状态（失败-无人购买-购买中-成功）
            // Unlike team_view_seconds1, a sold-out team (successnobuy) also counts as over here.
            if (state == TeamState.fail || state == TeamState.successtimeover || state == TeamState.successnobuy)
            {
                over = true;
                overtime = CurrentTeam.End_time;
            }

            // States outside fail, success and sold out leave teamstatestring empty.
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

            // Only for a signed-in user. Just the first unpaid order is exposed, and with none,
            // order stays empty.
            if (this.AsUser != null)
            {
                Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();//获取order类
                List<Maticsoft.Model.Order> ls;
                ls = bll.GetModelList("Team_id=" + CurrentTeam.Id + " and User_id=" + AsUser.Id + " and State='unpay'");//获取该项目该用户的未买order
                if (ls.Count > 0)//如果在购买中(添加order在含有钱包的页面加载中)
                {
                    order = Utils.Helper.GetObjectProtery(ls[0]);
                }
            }
            this.team = Utils.Helper.GetObjectProtery(CurrentTeam);

            // The guard also prevents Convert.ToInt32 from throwing on the infinity or NaN that a
            // zero Min_number would give. With 2/5, offset is ceil(2.0) = 2.
            if (CurrentTeam.Min_number > 0)//最优人数>0  labs:2/5
            {
                size = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(190 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));//190*2/5=76厘米：2/5=0.4既现在人数除以要求人数，然后在这个基础上进行放大
                offset = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(5 * (Convert.ToDouble(CurrentTeam.Now_number) / Convert.ToDouble(CurrentTeam.Min_number)))));
            }
            // blockask is only updated inside UpdateView, so it stays unset when Sideteam is 0.
            blockflv1.UpdateView(CurrentTeam);
            blockshare1.UpdateView(CurrentTeam);
            UpdateView(CurrentTeam.Id);
        }

        public string type(Team model)
        {
            string type = "";
            if (model.Team_type == "seconds")
            {
                type = "今日秒杀";
            }
            if (model.Team_type == "goods")
            {
                type = "今日热销";
            }
            if (model.Team_type == "normal")
            {
                type = "今日团购";
            }
            return type;
        }
        #endregion

        #region 周围更新
        /// <summary>
        /// The teamid parameter hides the field of the same name. Sideteam 0 gives no side list and
        /// no blockask update; there is no default here.
        /// </summary>
        public void UpdateView(int teamid)
        {
            int sidecount = 0;
            if (ASSystem != null)
            {
                sidecount = ASSystem.Sideteam;//在该页面右侧显示类似批发信息的数量
                if (sidecount != 0)
                {
                    string where = " 1=1  ";
                    if (CurrentCity != null)//显示在该批发所在城市的批发信息
                    {
                        where += " and (City_id=" + CurrentCity.Id + " or city_id=0)";
                    }
                    where += " and Team_type='normal' and id<>" + teamid + " and Begin_time<='" + DateTime.Now + "' and end_time>='" + DateTime.Now + "'";
                    // The outer order argument is empty, so the ranking comes only from the inner
                    // top-N query.
                    DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "", "(select top " + sidecount + " * from team where " + where + " order by  sort_order desc,Begin_time desc,id desc ) as t1");
                    otherteams = new Maticsoft.BLL.Team().DataTableToList(dt);//根据datatable生成list放team中

                    if (base.CurrentTeam != null)
                    {
                        // The ask section is hidden on this page (false), unlike
                        // team_view_seconds1 and treemore2.
                        blockask1.UpdateView(base.CurrentTeam, false);
                    }
                }
            }
        }


        #endregion 周围更新
    }
}
