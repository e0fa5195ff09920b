using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Collections.Specialized;

namespace Maticsoft.Web.shopcart
{
    /// <summary>
    /// Order confirmation step: saves receiver details and per-spec quantities, checks sale state
    /// and purchase limits, then forwards to Service.aspx.
    /// </summary>
    public class confirmation : tuanWeb.FBasePage
    {
        protected UserControls_CFooterControl CFooterControl1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.HiddenField hiorderid;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtremark;
        public string strpage;

        public NameValueCollection _system = new NameValueCollection(); //系统变量
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.BLL.Card carbll = new Maticsoft.BLL.Card();
        public Maticsoft.Model.Card cardmodel = new Maticsoft.Model.Card();

        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public bool falg = false;
        protected decimal fare = 0;
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.BLL.orderdetail orderdebll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.Model.orderdetail orderdemodel = new Maticsoft.Model.orderdetail();
        public string orderid = "A007";
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public string pagenum = "1";
        protected bool payselectexpress = false;
        public string service = "";
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
        protected decimal totalprice = 0;
        protected Maticsoft.Model.UserInfo user = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public SystemConfig sysconfig = new SystemConfig();

        /// <summary>
        /// Set by addcolor when spec quantities are invalid. Once true it stays true for the
        /// request, and Getorderdetail returns it.
        /// </summary>
        private bool isRedirect = false;

        /// <summary>
        /// 生成项目规格数量样式
        /// </summary>
        /// <param name="count">项目规格长度</param>
        /// <param name="bulletin">项目规格</param>
        /// <param name="numcount">选择的数量</param>
        /// <returns></returns>
        public string addcolor(int count, string bulletin, int numcount)
        {
            string strcolor = "";
            string colorname = "";
            int num = 0;
            int countnum = 0;
            string numarry = Request["num" + count]; //获取相应规格值的数量值

            string[] arry = numarry.Split(',');  //拆分相应规格的数量值

            // A single empty quantity entry is replaced by the full ordered quantity, so "" with
            // numcount 2 becomes "2".
            if (arry == null || arry[num] == "")
            {
                arry[num] = numcount.ToString();
            }
            for (int k = 0; k < arry.Length; k++)
            {

                // Empty or non-numeric entries set isRedirect, but the remaining entries are still
                // summed.
                if (arry[k] == "")
                {
                    isRedirect = true;
                }
                else
                {
                    int itemnum;
                    if (int.TryParse(arry[k], out itemnum))
                        countnum += itemnum;
                    else
                        isRedirect = true;
                }
            }


            // The entries must add up exactly to the ordered quantity: "1,1" against 3 gives 2 and
            // fails with an empty result.
            if (countnum != numcount)
            {
               
                isRedirect = true;
                return strcolor;
            }

            // Without a rule field the result is empty but isRedirect is not set, so the item is
            // still saved.
            if (Request["rule" + count] == null)
            {
                return strcolor;
            }      

            // Each rule entry must be "name:value"; an entry without ':' throws at index [1].
            string[] rule = Request["rule" + count].Split(',');  //拆分相应规格值

            strcolor = strcolor == null ? "" : strcolor;
            strcolor += "{";
            colorname = "";
            //拆分项目的规格值和用户填写的规格值
            for (int i = 0; i < rule.Length; i++)
            {
                //如果规格名相同，获取规格项的值
                if (colorname == rule[i].Split(':')[0])
                {
                    // Each repeat of the first spec name closes the current group with its
                    // quantity. There must therefore be at least as many quantity entries as
                    // groups.
                    strcolor = strcolor + "数量:[" + arry[num] + "]}|";
                    num++;
                    strcolor += "{" + rule[i].Split(':')[0] + ":[" + rule[i].Split(':')[1] + "],";

                }
                else
                {
                    strcolor += rule[i].Split(':')[0] + ":[" + rule[i].Split(':')[1] + "],";
                    if (colorname == "")
                    {
                        colorname = rule[i].Split(':')[0];                      
                    }
                }
            }

            return strcolor + "数量:[" + arry[num] +"]}"== null ? "" : strcolor + "数量:[" + arry[num] + "]}";

        }

        /// <summary>
        /// 收货人信息
        /// </summary>
        public void AddReceive()
        {

            ordermodel = orderbll.GetModel(Convert.ToInt32(Request["orderid"]));
            // Orders of other users are left unchanged without any error.
            if (ordermodel.User_id != AsUser.Id)
                return;
            ordermodel.Realname = Request["realname"];
            ordermodel.Mobile = Request["mobile"];
            // The order gets county plus address, while the user profile below gets the address
            // alone.
            ordermodel.Address = Request["county"] + Request["address"];
            ordermodel.Zipcode = Request["zipcode"];
            //总价是每个团购意向标总价加上运费
            ordermodel.Fare = Utils.ActionHelper.System_GetFare(ordermodel.Id, _system, Utils.Helper.GetString(Request["province"], string.Empty), Utils.Helper.GetInt(Request["express"], 0));
            // Origin is the team total plus fare (100 + 10 = 110). Service.aspx treats Origin as
            // the full amount to pay.
            ordermodel.Origin = Utils.DBHelper.GetTeamTotalPrice(ordermodel.Id) + ordermodel.Fare;
            ordermodel.Express_id = Utils.Helper.GetInt(Request["express"], 0);
            string str=txtremark.Value;
            // Backslashes are doubled only when one occurs after the first character: "a\b" is
            // stored as "a\\b".
            if (str.IndexOf("\\") > 0)
                str=str.Replace("\\", "\\\\");
            ordermodel.Remark = str;
            // Overwrites the profile with the submitted values, so setUserTable afterwards only
            // fills fields that are still empty.
            AsUser.Realname = Request["realname"];
            AsUser.Mobile = Request["mobile"];
            AsUser.Address = Request["address"];
            AsUser.Zipcode = Request["zipcode"];
            AsUser.Id = AsUser.Id;
            userbll.Update(AsUser);            
            orderbll.Update(ordermodel);

        }

        public void ConfirmOrder()
        {    
           Response.Redirect("Service.aspx?orderid=" + hiorderid.Value);
        }

        /// <summary>
        /// 获取订单信息
        /// </summary>
        public void GetOrder()
        {
            ordermodel = new Maticsoft.BLL.Order().GetModel(Convert.ToInt32(hiorderid.Value));
        }

        /// <summary>
        /// num counts only items that have specs, so the fields num0/rule0, num1/rule1 and so on
        /// follow the position among spec items, not among all items.
        /// </summary>
        public bool Getorderdetail(int orderid)
        {
            int num = 0;
            List<Maticsoft.Model.orderdetail> listdetail = new List<Maticsoft.Model.orderdetail>();
            listdetail = detailbll.Searchorderdetail(orderid);
            foreach (Maticsoft.Model.orderdetail detail in listdetail)
            {
                if (Maticsoft.BLL.Order.Getbulletin(teambll.GetModel(Convert.ToInt32(detail.Teamid)).Bulletin) != "")
                {
                    detail.Result = addcolor(num, teambll.GetModel(Convert.ToInt32(detail.Teamid)).Bulletin, Convert.ToInt32(detail.Num));

                    if (!isRedirect)
                    {
                        // Items are saved only while no earlier item has failed. Items saved
                        // before a failure remain saved.
                        detailbll.Update(detail);
                    }


                    num++;

                }

            }
            return isRedirect;
        }

        /// <summary>
        /// 获取系统信息
        /// </summary>
        public void GetSystem()
        {
            sysmodel = sysbll.GetModel(1);

        }

        public string GetTeam(string id)
        {
            teamodel = teambll.GetModel(Convert.ToInt32(id));
            if (teamodel != null)
            {
                return teamodel.Title;
            }
            else
                return "";
        }

        /// <summary>
        /// True when the user already has paid rows for a team and either Per_number (0 means no
        /// limit) is reached or Buyonce is 'Y'. With Per_number 2, two paid rows block the
        /// purchase. The current unpaid order is not counted.
        /// </summary>
        public bool isbuy(int orderid, int teamid, int userid)
        {
            bool flag = false;
            DataSet set = new DataSet();
            detaillist = detailbll.Searchorderdetail(orderid);
            foreach (Maticsoft.Model.orderdetail detail in detaillist)
            {
                teamodel = teambll.GetModel(Convert.ToInt32(detail.Teamid));
                set = Maticsoft.DBUtility.DbHelperSQL.Query(@"select Teamid,Order_id from [Order],orderdetail where [Order].User_id=@userid and [Order].Id=orderdetail.Order_id and Teamid=@teamid and State='pay'",
                    new SqlParameter("@userid", AsUser.Id), new SqlParameter("@teamid", Convert.ToInt32(detail.Teamid)));
                if (set.Tables[0].Rows.Count > 0 && ((set.Tables[0].Rows.Count >= teamodel.Per_number && teamodel.Per_number != 0) || teamodel.Buyonce == "Y"))
                {
                    flag = true;
                }

            }
            return flag;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //获取系统设置信息
            _system = sysconfig.GetSystem();
            if (_system["payselectexpress"] == "1")
            {
                payselectexpress = true;
            }
            if (!this.Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request.Form["btnadd"] == "确认订单，付款")
            {
                if (!IsLogin && UserName == "")
                {
                    Response.Redirect("/account/Login.aspx");
                }
                ordermodel = new Maticsoft.BLL.Order().GetModel(Convert.ToInt32(hiorderid.Value));
                if (ordermodel != null)
                {
                    if (new Maticsoft.BLL.orderdetail().Searchorderdetail(ordermodel.Id).Count > 0)
                    {
                        // Receiver details, fare and Origin are saved before the quantity, express
                        // and province checks, so they stay saved even when a check fails.
                        AddReceive();
                        //设置用户信息，只对付款状态为pay的地址进行设置用户信息
                        setUserTable();
                        if (Getorderdetail(ordermodel.Id))
                            SetError("友情提示：您填写的数量不符合项目的数量或者数量不可以为空");
                        else
                        {
                            // An express company is required only when payselectexpress is on; a
                            // province is always required.
                            if (_system["payselectexpress"] == "1" && Request["express"] == null)
                            {
                                SetError("友情提示：请选择物流公司");
                            }
                            else if (Request["province"] == null)
                            {
                                SetError("友情提示：请选择城市");
                            }
                            else
                            {
                                // The cart cookie is cleared only when the order actually moves on
                                // to Service.aspx.
                                Utils.CookieCar.ClearCar();
                                
                                ConfirmOrder();

                            }
                        }
                    }
                    else
                    {
                        SetError("友情提示：请选择购买的项目");
                    }
                }
            }
            // A request with no orderid at all is sent to login, including a post that was not
            // redirected above.
            if (Request["orderid"] != null)
            {
                if (Utils.Utility.IsNum(Request["orderid"].ToString()))
                {
                    hiorderid.Value = Request["orderid"].ToString();
                    ordermodel = new Maticsoft.BLL.Order().GetModel(Convert.ToInt32(hiorderid.Value));
                    if (ordermodel != null && ordermodel.User_id == AsUser.Id)
                    {

                        if (!this.Page.IsPostBack)
                        {
                            // First load only: fare is estimated with no province and express 0.
                            // On postbacks both totals keep their initial 0.
                            fare = Utils.ActionHelper.System_GetFare(ordermodel.Id, _system, string.Empty, 0);
                            totalprice = Utils.DBHelper.GetTeamTotalPrice(ordermodel.Id);
                            totalprice = fare + totalprice;
                        }
                        user = userbll.GetModel(ordermodel.User_id);
                        if (user != null)
                        {
                            ordermodel.Realname = user.Realname;
                            ordermodel.Mobile = user.Mobile;
                            ordermodel.Address = user.Address;
                            ordermodel.Zipcode = user.Zipcode;
                        }
                        if (orderdebll.Searchorderdetail(ordermodel.Id).Count > 0)
                        {
                            txtremark.Value = ordermodel.Remark;
                            //当购买的项目已经卖完时不能支付！
                            Maticsoft.Model.Team team = new Maticsoft.BLL.Team().GetModel(ordermodel.Team_id);
                            if (team != null)
                            {
                                tuanWeb.TeamState state = tuanWeb.TeamState.begin;
                                state = GetState(team);
                                // Payment is allowed only while the team is in the begin or
                                // successbuy state.
                                if (state != tuanWeb.TeamState.begin && state != tuanWeb.TeamState.successbuy)
                                {
                                    SetError("该项目已过期或已卖光，不能支付！");
                                    Response.Redirect("/index.aspx");
                                    Response.End();
                                    return;
                                }

                            }
                            GetOrder();
                        }
                        else
                            SetError("友情提示：请选择购买的项目");
                        // The purchase limit is checked after the sale state, and on every load of
                        // an owned order.
                        if (isbuy(ordermodel.Id, ordermodel.Team_id, ordermodel.User_id))
                        {
                            SetError("友情提示：您已经超过了购买次数");
                            Response.Redirect("/index.aspx");
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        SetError("订单不存在");
                        return;
                    }
                }
                else
                {
                    SetError("您输入的参数非法");
                    return;
                }
            }
            else
            {
                Response.Redirect("/account/Login.aspx");
            }
            // Loads system row 1 only when no branch above has returned early.
            GetSystem();
              
        }

        
        /// <summary>
        /// 设置用户表
        /// </summary>
        public void setUserTable()
        {
            ordermodel = new Maticsoft.BLL.Order().GetModel(Convert.ToInt32(Request["orderid"]));
          if (ordermodel != null && ordermodel.User_id == AsUser.Id)
          {
              Maticsoft.Model.UserInfo UserInfo = new Maticsoft.BLL.UserInfo().GetModel(ordermodel.User_id);
              if (UserInfo != null&&Request.Form["realname"]!=null && Request.Form["mobile"]!=null &&Request.Form["address"]!=null && Request.Form["zipcode"]!=null)
              {
                  if (UserInfo.Realname == "")
                  {
                      UserInfo.Realname = Request.Form["realname"].ToString();
                  }
                  if (UserInfo.Mobile == "")
                  {
                      UserInfo.Mobile = Request.Form["mobile"].ToString();
                  }
                  if (UserInfo.Address == "")
                  {
                      UserInfo.Address = Request.Form["address"].ToString();
                  }
                  if (UserInfo.Zipcode == "")
                  {
                      UserInfo.Zipcode = Request.Form["zipcode"].ToString();
                  }
                  userbll.Update(UserInfo);
              }
          }
        }






    }
}
