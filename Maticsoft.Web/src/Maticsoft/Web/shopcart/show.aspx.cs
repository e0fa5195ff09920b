using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web.shopcart
{
    public partial class show : tuanWeb.FBasePage
    {
        public List<Maticsoft.Model.Car> carlist = new List<Maticsoft.Model.Car>();
        public string pagenum = "1";
        public string strpage;
        public int farfee = 0;    //是否大于免运费的值
        public int pagecount = 0;//分页读取去也
        public int count = 0; //总的条数
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        /// <summary>
        /// Static, so one lock is shared by every request in this process. Add and GetMaxId must
        /// stay inside it together, so the id read back is the order just inserted by this request.
        /// </summary>
        private static readonly object orderIdLock = new object();

        public Maticsoft.BLL.orderdetail orderdebll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.Model.orderdetail orderdemodel = new Maticsoft.Model.orderdetail();

        public List<Maticsoft.Model.Team> teamlist = new List<Maticsoft.Model.Team>();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        /// <summary>
        /// The page number is validated before the listing is built. AddCar runs after the cart and
        /// listing have loaded, either on return from login (s) or from the confirm button.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Request["pgnum"] != null)
            {
                if (Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    this.SetError("您输入的参数非法");
                }
            }
            this.Search();
            this.SearchTodayTeam();
            // Matches the "s=s" that AddCar passes to the login page, so checkout resumes after
            // login.
            if (Request["s"] != null)
            {
                AddCar();
            }
            if (Request["buy2"] == "确认无误，去结算")
            {
                AddCar();
            }

        }

        //查询
        public void Search()
        {
            carlist = CookieCar.GetCarData();//这里读取对象只能读取订购信息4个字段，具体属性参照Car实体对象
            GetFarfee();
        }
        public void SearchTodayTeam()
        {
            // A Guowushu of 0 falls back to 30 items per page.
            if (ASSystem.Guowushu == 0 || ASSystem.Guowushu.ToString() == "" || ASSystem.Guowushu.ToString() == null)
            {
                this.pagecount = 30;
            }
            else
            {
                this.pagecount = ASSystem.Guowushu;

            }
            teamlist = teambll.SearchTodayTeam(pagecount, Convert.ToInt32(pagenum), "*", "sort_order desc,id asc", sqlWhere, out count);
            if (teamlist.Count == 0)
            {
                this.strpage = "对不起，没有相关数据";
            }
            else
            {
                // With fewer items than one page, strpage stays null and no pager is shown.
                if (count >= this.pagecount)
                {
                    this.strpage = GetBBsPageStr(count, Convert.ToInt32(pagenum), pagecount);
                }
            }


        }


        /// <summary>
        /// Turns the cookie cart into one unpaid order plus one detail row per item. An item counts
        /// only if its team exists, is within its sale window, is not a coupon or "seconds" item,
        /// and is not sold out (Max_number 0 means unlimited). A null cart does nothing and does
        /// not redirect.
        /// </summary>
        public virtual void AddCar()
        {
            {
                if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
                {
                    Session["s"] = "s";
                    Response.Redirect("/account/Login.aspx?s=s");

                }
                bool ischeck = false;
                decimal total = 0;
                int carlartgoodquantity = 0;

                carlist = CookieCar.GetCarData();
                if (carlist != null)
                {
                    #region 计算价格    
                    foreach (Maticsoft.Model.Car carar in carlist)
                    {
                        Maticsoft.Model.Car car = carar;
                        if (teambll.GetModel(Convert.ToInt32(car.Qid)) != null && teambll.GetModel(Convert.ToInt32(car.Qid)).Begin_time <= DateTime.Now && teambll.GetModel(Convert.ToInt32(car.Qid)).End_time >= DateTime.Now && teambll.GetModel(Convert.ToInt32(car.Qid)).Delivery != "coupon")
                        {
                            //去除秒杀业务
                            if (teambll.GetModel(Convert.ToInt32(car.Qid)).Team_type != "seconds" && ((teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number > 0 && teambll.GetModel(Convert.ToInt32(car.Qid)).Now_number < teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number) || (teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number == 0)))
                            {
                                // A Team_price of 12.5 with Quantity 3 adds 37.5.
                                total += Convert.ToDecimal(teambll.GetModel(Convert.ToInt32(car.Qid)).Team_price) * car.Quantity;
                                carlartgoodquantity += car.Quantity;
                                if (car.Quantity < 0)
                                {
                                    ischeck = true;
                                }
                            }

                        }
                    }
                    #endregion




                    // This check comes after the pricing loop but before any insert, so a negative
                    // quantity never leaves a partial order.
                    if (ischeck == true)
                    {
                        SetError("友情提示：请输入正确的数字");
                        return;
                    }
                    this.ordermodel.User_id = this.AsUser.Id;
                    this.ordermodel.State = "unpay";
                    this.ordermodel.Quantity = carlartgoodquantity;
                    this.ordermodel.Create_time = System.DateTime.Now;
                    // Without a current city the order is stored with City_id 0.
                    if (this.CurrentCity != null)
                    {
                        this.ordermodel.City_id = this.CurrentCity.Id;
                    }
                    else
                    {
                        this.ordermodel.City_id = 0;
                    }

                    this.ordermodel.Origin = total;
                    this.ordermodel.Express = "Y";

                    this.ordermodel.Ip_Address = CookieHelper.GetCookieValue("gourl");
                    this.ordermodel.Fromdomain = CookieHelper.GetCookieValue("fromdomain");
                    int idi;
                    lock (orderIdLock)
                    {
                        orderbll.Add(ordermodel);
                        idi = orderbll.GetMaxId();
                    }
                    foreach (Maticsoft.Model.Car carar in carlist)
                    {
                        Maticsoft.Model.Car car = carar;
                        // This must apply the same filter as the pricing loop, or the detail rows
                        // would not add up to Origin and Quantity.
                        if (teambll.GetModel(Convert.ToInt32(car.Qid)) != null && teambll.GetModel(Convert.ToInt32(car.Qid)).Begin_time <= DateTime.Now && teambll.GetModel(Convert.ToInt32(car.Qid)).End_time >= DateTime.Now && teambll.GetModel(Convert.ToInt32(car.Qid)).Delivery != "coupon")
                        {
                            //去除秒杀业务
                            if (teambll.GetModel(Convert.ToInt32(car.Qid)).Team_type != "seconds" && ((teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number > 0 && teambll.GetModel(Convert.ToInt32(car.Qid)).Now_number < teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number) || (teambll.GetModel(Convert.ToInt32(car.Qid)).Max_number == 0)))
                            {
                                orderdemodel.Num = car.Quantity;
                                orderdemodel.Teamid = Convert.ToInt32(car.Qid);

                                orderdemodel.Teamprice = Convert.ToDecimal(teambll.GetModel(Convert.ToInt32(car.Qid)).Team_price);
                                orderdemodel.Order_id = idi;
                                orderdebll.Add(orderdemodel);
                            }
                        }
                    }
                    // CreateOrderOK is empty here and virtual. It runs after all detail rows are
                    // saved and before the redirect.
                    CreateOrderOK(idi);
                    Response.Redirect("confirmation.aspx?orderid=" + idi);

                }
            }

        }

        public virtual void CreateOrderOK(int orderid)
        {
        }

        /// <summary>
        /// A value stored in ViewState replaces the default filter. The default keeps the same
        /// on-sale, non-coupon, not-sold-out, non-"seconds" rule that AddCar uses.
        /// </summary>
        public string sqlWhere  //主要用来检索
        {
            get
            {
                if (ViewState["sqlWhere"] != null)
                {
                    return ViewState["sqlWhere"].ToString();
                }
                else
                {
                    //此归类展示的商品   在售时间内  不是面值卡  未卖光  不是秒杀商品
                    return " Begin_time<='" + System.DateTime.Now.ToString() + "' and End_time>='" + System.DateTime.Now.ToString() + "' and ((Delivery!='coupon') and ((Max_number>0 and Now_number<Max_number) or(Max_number=0))) and Team_type!='seconds'" + "";
                }
            }
            set
            {
                ViewState["sqlWhere"] = value;
            }
        }

        /// <summary>
        /// Defaults to 1 when ViewState holds nothing.
        /// </summary>
        public int pages  //主要用来检索
        {
            get
            {
                if (ViewState["pages"] != null)
                {
                    return Convert.ToInt32(ViewState["pages"].ToString());
                }
                return 1;
            }
            set
            {
                ViewState["pages"] = value;
            }
        }

        #region  分页
        /// <summary>
        /// Rounds up to whole pages: count 65 with acinum 30 gives 2 pages plus a remainder of 5,
        /// so 3. acinum must be non-zero.
        /// </summary>
        public string GetBBsPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder sb = new StringBuilder();

            int pagecount = count / acinum;
            int ji = count % acinum;
            if (ji > 0)
            {
                pagecount += 1;
            }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagecount; i++)
            {
                if (i == pagenum)
                {
                    sb.Append("<LI class=current><a href='show.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                }
                else
                {
                    sb.Append("<LI><a href='show.aspx?pgnum=" + i + "'>" + i + "</a></li>");

                }
            }

            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");

            return sb.ToString();
        }
        #endregion
        #region  运费

        /// <summary>
        /// Freight is the entry at faree[0] after sorting the fees of qualifying items. It drops to
        /// 0 once the total quantity of those items reaches the threshold from CookieCar.GetProid:
        /// quantities 2 and 3 with a threshold of 5 give 0. Only "normal" items count here. Any
        /// exception, including an empty cart at faree[0], returns the fee reached so far, starting
        /// at 0.
        /// </summary>
        public decimal GetFarfee()
        {
            decimal fee = new decimal(0);
            int pds = 0;

            try
            {
                carlist = CookieCar.GetCarData();
                // Indexed like carlist. Skipped items keep 0 and still take part in the sort.
                decimal[] faree = new decimal[carlist.Count];
                for (int i = 0; i < carlist.Count; i++)
                {
                    if (teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Begin_time <= DateTime.Now && teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).End_time >= DateTime.Now && teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Delivery != "coupon" && teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Team_type == "normal" && ((teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Max_number > 0 && teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Now_number < teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Max_number) || (teambll.GetModel(Convert.ToInt32(carlist[i].Qid)).Max_number == 0)))
                    {
                        faree[i] = decimal.Parse(carlist[i].Fee);
                        pds += Convert.ToInt32(carlist[i].Quantity);
                    }

                }
                faree = Utility.sort(faree);
                fee = faree[0];
                farfee = Convert.ToInt32(CookieCar.GetProid(fee.ToString()));
                if (pds >= farfee)
                {
                    fee = new decimal(0);
                    return fee;
                }

                fee = faree[0];
            }
            catch (System.Exception)
            { }
            return fee;
        }
        #endregion



    }
}
