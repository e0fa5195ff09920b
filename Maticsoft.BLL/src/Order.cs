using System;
using System.Data;
using System.Collections.Generic;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using System.Web;
using System.Text;
using Utils;
using System.Xml;
using System.Net;

namespace Maticsoft.BLL
{
    /// <summary>
    /// Order
    /// </summary>
    public class Order
    {
        private readonly Maticsoft.DAL.Order dal = new Maticsoft.DAL.Order();
        /// <summary>
        /// Delete uses this to remove an order's detail rows.
        /// </summary>
        private Maticsoft.DAL.orderdetail detaildal = new Maticsoft.DAL.orderdetail();

        List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();

        public Order()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Maticsoft.Model.Order model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 购物车
        /// </summary>
        /// <param name="product"></param>
        public static void AddCar(string product)
        {
            // The whole cart lives in this one cookie. No Expires is set, so it is a session
            // cookie.
            HttpCookie cookie = new HttpCookie("carcoupon", HttpUtility.UrlEncode(product));
            // Removing before adding keeps a single carcoupon cookie in the response.
            HttpContext.Current.Response.Cookies.Remove("carcoupon");
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="model"></param>
        public static void AddProductToCar(Maticsoft.Model.Order model)
        {
            // Each cart item is 11 comma-separated fields in this fixed order. GetCarData reads
            // them by index 0..10, so both places must change together. A comma inside a field
            // shifts every later field. GetCarData URL-decodes Realname, Address and Remark, so
            // those are expected to arrive encoded.
            string item = model.Team_id + "," + 
                          model.Quantity + "," + 
                          model.Realname + "," + 
                          model.Mobile + "," +
                          model.Zipcode + "," + 
                          model.Address + "," + 
                          model.Price + "," + 
                          model.Express + "," + 
                          model.Origin + "," + 
                          model.Fare + "," + 
                          model.Remark;
            string product = GetCarInfo();
            // Items are separated by '|' with no leading separator, e.g. "12,1,...|15,2,...".
            if (product != "") { product = product + "|"; }
            AddCar(product + item);
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        public static void ClearCar()
        {
            // After this, GetCarInfo returns "" and GetCarData returns null.
            AddCar("");
        }

        /// <summary>
        /// 生成订单号
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static string orderid(string userid)
        {
            // The layout is "0as{userid}as0as{yyyyMMddHHmmss}". Splitting on "as" puts "0" in
            // field 2, which Updateorder, AddFlow and GetPayType read as a recharge rather than a
            // purchase. Two calls for one user within the same second give the same id.
            return "0as" + userid + "as0as" + DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 更新订单所有信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Quantity"></param>
        /// <param name="Realname"></param>
        /// <param name="Mobile"></param>
        /// <param name="Zipcode"></param>
        /// <param name="Address"></param>
        /// <param name="Remark"></param>
        /// <param name="strOrigin"></param>
        public void UpdateOrder(int id, int Quantity, string Realname, string Mobile, string Zipcode, string Address, string Remark, string strOrigin)
        {
            dal.UpdateOrder(id, Quantity, Realname, Mobile, Zipcode, Address, Remark, strOrigin);
        }

        /// <summary>
        /// 分订单查询
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="teamid"></param>
        /// <returns></returns>
        public List<Maticsoft.Model.Order> GetByUserid(int userid, int teamid)
        {
            List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
            orderlist = dal.GetByUserid(userid, teamid);
            return orderlist;
        }

        /// <summary>
        /// 后台订单查询
        /// </summary>
        /// <param name="teamid"></param>
        /// <returns></returns>
        public List<Maticsoft.Model.Order> GetByTeamid(int teamid)
        {
            List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
            return dal.GetByTeamid(teamid);
        }

        /// <summary>
        /// 插入用户操作
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="orderid"></param>
        /// <param name="Direction"></param>
        /// <param name="money"></param>
        /// <param name="action"></param>
        public static void AddFlow(int userid, string orderid, string Direction, decimal money, string action)
        {
            // Pay ids look like "teamid as userid as orderid as time". After the replace and
            // split, ids[2] is the order id, or "0" for a recharge.
            string oid = orderid.Replace("as", ",");
            string[] ids = oid.Split(',');

            Maticsoft.Model.Flow flowMoel = new Maticsoft.Model.Flow();
            Flow flow = new Flow();

            Invite invite = new Invite();
            Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();

            System sys = new System();
            Maticsoft.Model.System model = new Maticsoft.Model.System();

            Order order = new Order();
            Maticsoft.Model.Order model1 = new Maticsoft.Model.Order();
            model1 = order.GetOrderid(orderid);

            UserInfo userinfo = new UserInfo();
            Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
            usermodel = userinfo.GetModel(userid);

            flowMoel.User_id = userid;
            flowMoel.Detail_id = orderid;
            flowMoel.Direction = Direction;
            flowMoel.Money = money;
            flowMoel.Action = action;
            flowMoel.Create_time = DateTime.Now;

            // The invite handling below runs only for purchases. The user's Newbie flag is set to
            // "Y" unless it is already "C".
            if (ids[2] != "0")
            {
                if (usermodel.Newbie != "C")
                {
                    userinfo.updatestate(userid, "Y");
                }

                if (Getinvite(userid))
                {
                    invitemodel = invite.GetByfrom(userid);

                    Maticsoft.Model.UserInfo modeluser = new Maticsoft.Model.UserInfo();
                    modeluser = userinfo.GetModel(userid);
                    // The user is reloaded so the flag written just above is seen. A user already
                    // marked "C" never marks the invite as paid. Updateorder sets "C" only after
                    // calling AddFlow.
                    if (modeluser.Newbie == "Y")
                    {
                        invitemodel.Pay = "Y";
                        // Team_id 0 marks a multi-item order. The credited team is the one among
                        // its orderdetail rows with the highest Bonus. Rows[0] throws when the
                        // order has no detail rows.
                        if (model1.Team_id == 0)
                        {
                            invitemodel.Team_id = Convert.ToInt32(DbHelperSQL.Query("select top 1 max(Bonus) as bon,Id from Team where Id in (select Teamid from orderdetail where Order_id=" + model1.Id + ") group by Id order by max(Bonus) desc").Tables[0].Rows[0]["Id"].ToString());
                        }
                        else
                        {
                            invitemodel.Team_id = model1.Team_id;
                        }
                        invitemodel.Buy_time = DateTime.Now;
                        invite.Update(invitemodel);
                    }
                }
            }

            
            // A flow record is written on every call, recharge or purchase, after any invite
            // update.
            flow.Add(flowMoel);
        }

        /// <summary>
        /// 插入支付信息
        /// </summary>
        /// <param name="payid"></param>
        /// <param name="orderid"></param>
        /// <param name="source"></param>
        /// <param name="money"></param>
        /// <param name="Currency"></param>
        /// <param name="service"></param>
        public static void AddPay(string orderid, string payid, string bank, decimal money, string Currency, string service)
        {
            Maticsoft.Model.Pay pay = new Maticsoft.Model.Pay();
            Pay p = new Pay();
            
            // A non-numeric order id becomes 0.
            int oid = Helper.GetInt(orderid, 0);

            // && binds tighter than ||, so a record is added when oid is 0, or when oid is
            // positive and no Pay is found. Negative ids add nothing.
            if (oid > 0 && p.GetModel(orderid) == null || oid == 0)
            {
                pay.Id = payid;
                pay.Order_id = oid;
                pay.Bank = bank;
                pay.Currency = Currency;
                pay.Service = service;
                pay.Create_time = DateTime.Now;
                pay.Money = money;
                p.Add(pay);
            }
        }

        /// <summary>
        /// 获取购物车信息
        /// </summary>
        /// <returns></returns>
        public static List<Maticsoft.Model.Order> GetCarData()
        {
            List<Maticsoft.Model.Order> orderList = new List<Maticsoft.Model.Order>();
            string data = GetCarInfo();
            if (data != "")
            {
                // Every item needs at least 11 comma fields. Fewer fields throw
                // IndexOutOfRangeException, and non-numeric team, quantity or money fields throw
                // FormatException.
                string[] resultOne = data.Split('|');
                for (int i = 0; i < resultOne.Length; i++)
                {
                    string item = resultOne[i];
                    Maticsoft.Model.Order order = new Maticsoft.Model.Order();
                    string teamid = item.Split(',')[0].ToString();
                    int num = int.Parse(item.Split(',')[1].ToString());
                    string name = item.Split(',')[2].ToString();
                    string phone = item.Split(',')[3].ToString();
                    string cityno = item.Split(',')[4].ToString();
                    string address = item.Split(',')[5].ToString();
                    string price = item.Split(',')[6].ToString();
                    string express = item.Split(',')[7].ToString();
                    string origin = item.Split(',')[8].ToString();
                    string postage = item.Split(',')[9].ToString();
                    string remarker = item.Split(',')[10].ToString();

                    order.Team_id = Convert.ToInt32(teamid);
                    order.Quantity = num;
                    order.Realname = HttpUtility.UrlDecode(name);
                    order.Price = decimal.Parse(price);
                    order.Mobile = phone;
                    order.Zipcode = cityno;
                    order.Address = HttpUtility.UrlDecode(address);
                    order.Express = express;
                    order.Origin = decimal.Parse(origin);
                    order.Fare = decimal.Parse(postage);
                    order.Remark = HttpUtility.UrlDecode(remarker);
                    orderList.Add(order);
                }
                // An empty cart returns null, not an empty list.
                return orderList;
            }
            else
                return null;
        }

        /// <summary>
        /// 获取购物车信息
        /// </summary>
        /// <returns></returns>
        public static string GetCarInfo()
        {
            if (HttpContext.Current.Request.Cookies["carcoupon"] != null)
            {
                string aa = HttpContext.Current.Request.Cookies["carcoupon"].Value.ToString();
                // The cookie value is decoded once here. GetCarData decodes name, address and
                // remark a second time.
                return HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["carcoupon"].Value);
            }
            else
                return "";
        }


        /// <summary>
        /// 查询订单列表的 行数
        /// </summary>
        /// <param name="strCount"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public string GetCount(string strCount, string strWhere)
        {
            return dal.GetCount(strCount, strWhere);
        }

        /// <summary>
        /// 生成优惠券编号
        /// </summary>
        /// <param name="sum">商品总数量</param>
        /// <returns>优惠券编号</returns>
        public static string GetCoupon(int sum)
        {
            string Id = "";
            // The id is the team count plus sum, padded to 8 characters from
            // Utility.CreateValidateNumber. For example, 1200 + 3 gives "1203" plus 4 generated
            // characters. A value of 8 or more characters is returned as is.
            Id = (Maticsoft.DAL.Team.GetTeamcount() + sum).ToString();

            if (Id.Length < 8)
            {
                int length = 8 - Id.Length;
                Id += Utility.CreateValidateNumber(length);
            }

            return Id;
        }

        /// <summary>
        /// 发送优惠券
        /// </summary>
        /// <param name="num">商品总数</param>
        /// <param name="userId">用户id</param>
        public static void GetCoupon(int teamid, int num, int userid, int orderid)
        {
            Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
            Team team = new Team();
            Maticsoft.Model.Coupon couponmodel = new Maticsoft.Model.Coupon();
            Coupon coupon = new Coupon();

            UserInfo userinfo = new UserInfo();
            Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();

            Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
            Flow flows = new Flow();

            Maticsoft.Model.Order orderModel = new Maticsoft.Model.Order();
            Order order = new Order();

            List<Maticsoft.Model.Order> list = new List<Maticsoft.Model.Order>();
            // This list is read before the count update below.
            list = order.GetByTeamid(teamid);

            // This must run before team.GetModel so that Now_number already includes this purchase
            // when the minimum is tested.
            UpdateNumber(teamid, num);

            teammodel = team.GetModel(teamid);
            if (Maticsoft.DAL.Team.isConpon(teamid) && Team.istuan(Convert.ToInt32(teammodel.Now_number.ToString()), Convert.ToInt32(teammodel.Min_number)))
            {
                // No coupon for the team yet means the minimum was just reached. Every paid order
                // of the team that still lacks coupons then gets them.
                if (coupon.GetCouponTeamid(teamid) == null)
                {
                    if (list.Count > 0)
                    {
                        foreach (Maticsoft.Model.Order model in list)
                        {
                            // Orders that already have a coupon, or whose state is not "pay", are
                            // skipped. Each unit of Quantity gets its own coupon.
                            if (coupon.Getorderid(model.Id) == null && model.State == "pay")
                            {
                                if (model.Quantity > 0)
                                {
                                    for (int i = 0; i < model.Quantity; i++)
                                    {
                                        // The same model object is refilled for each coupon. Id
                                        // and Secret are regenerated on every pass.
                                        couponmodel.Team_id = model.Team_id;
                                        if (teammodel != null)
                                        {
                                            couponmodel.Start_time = teammodel.Start_time;
                                        }
                                        couponmodel.Order_id = model.Id;
                                        couponmodel.Type = "consume";
                                        couponmodel.Credit = teammodel.Credit;
                                        couponmodel.Consume = "N";
                                        couponmodel.User_id = model.User_id;
                                        couponmodel.Create_time = DateTime.Now;
                                        couponmodel.Expire_time = teammodel.Expire_time;
                                        couponmodel.Partner_id = teammodel.Partner_id;
                                        
                                        couponmodel.Id = Helper.GetRandomString(12);
                                        couponmodel.Secret = Utility.GetCouponpass();
                                        couponmodel.Sms = 1;
                                        couponmodel.Sms_time = DateTime.Now;

                                        coupon.Add(couponmodel);

                                        Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();
                                        // The site name comes from system settings row 1. Without
                                        // that row the message has no prefix.
                                        systemmodel = new System().GetModelByCache(1);

                                        List<string> list1 = new List<string>();
                                        string sitename = "";
                                        if (systemmodel != null)
                                        {
                                            sitename = systemmodel.sitename;
                                        }

                                        // One SMS goes out per coupon, carrying its number,
                                        // password and expiry date. The send result is ignored.
                                        list1.Add(userinfo.GetModel(model.User_id).Mobile);
                                        string str = sitename + "项目：" + teammodel.Product + "，编号：" + couponmodel.Id + "，密码：" + couponmodel.Secret + "，有效期至："+couponmodel.Expire_time.ToString("yyyy年MM月dd日");
                                        
                                        SendSMS(list1, str);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (num > 0)
                {
                    for (int i = 0; i < num; i++)
                    {
                        couponmodel.Team_id = teamid;
                        couponmodel.Order_id = orderid;
                        couponmodel.Type = "consume";
                        couponmodel.Credit = teammodel.Credit;
                        couponmodel.Consume = "N";
                        couponmodel.User_id = userid;
                        couponmodel.Sms = 1;
                        couponmodel.Sms_time = DateTime.Now;
                        couponmodel.Create_time = DateTime.Now;
                        couponmodel.Expire_time = teammodel.Expire_time;
                        couponmodel.Start_time = teammodel.Start_time;
                        couponmodel.Partner_id = teammodel.Partner_id;

                        couponmodel.Id = Helper.GetRandomString(12);
                        couponmodel.Secret = Utility.GetCouponpass();
                        coupon.Add(couponmodel);

                        Maticsoft.Model.System systemmodel = new Maticsoft.Model.System();
                        systemmodel = new System().GetModelByCache(1);

                        List<string> list1 = new List<string>();
                        string sitename = "";
                        if (systemmodel != null)
                        {
                            sitename = systemmodel.sitename;
                        }

                        list1.Add(userinfo.GetModel(userid).Mobile);
                        string str = sitename + "项目：" + teammodel.Product + "，编号：" + couponmodel.Id + "，密码：" + couponmodel.Secret + "，有效期至：" + couponmodel.Expire_time.ToString("yyyy年MM月dd日");

                        SendSMS(list1, str);
                    }
                }
            }
        }

        /// <summary>
        /// 获取下一个id
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 查询分页
        /// </summary>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <param name="pagenum"></param>
        /// <param name="acinum"></param>
        /// <returns></returns>
        public string GetAdminOrder(string page, int count, int pagenum, int acinum)
        {
            StringBuilder sb = new StringBuilder();
            // Page count uses ceiling division as in the coupon pager. acinum must be non-zero.
            int pagetotal = count / acinum;
            int num1 = count % acinum;
            if (num1 > 0) { pagetotal++; }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagetotal; i++)
            {
                if (i == pagenum)
                { sb.Append("<LI class=current><a href='" + page + "?pgnum=" + i + "'><font>" + i + "</font></a></li>"); }
                else
                { sb.Append("<LI><a href='" + page + "?pgnum=" + i + "'>" + i + "</a></li>"); }
            }
            // The trailing ">>" link always points to "#".
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// 订单的分页
        /// </summary>
        /// <param name="count"></param>
        /// <param name="pagenum"></param>
        /// <param name="acinum"></param>
        /// <returns></returns>
        public string GetOrderPageStr(int count, int pagenum, int acinum, string pay)
        {
            // This is the same pager as GetAdminOrder, but the links target index.aspx and carry
            // pay.
            StringBuilder sb = new StringBuilder();
            int pagetotal = count / acinum;
            int num1 = count % acinum;
            if (num1 > 0) { pagetotal++; }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagetotal; i++)
            {
                if (i == pagenum)
                { sb.Append(" <LI class=current><a href='index.aspx?pgnum=" + i + "&pay=" + pay + "'><font>" + i + "</font></a></li>"); }
                else
                { sb.Append(" <LI><a href='index.aspx?pgnum=" + i + "&pay=" + pay + "'>" + i + "</a></li>"); }
            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// 验证分页
        /// </summary>
        /// <param name="count"></param>
        /// <param name="pagenum"></param>
        /// <param name="acinum"></param>
        /// <returns></returns>
        public string GetOrderPageStr1(int count, int pagenum, int acinum)
        {
            // This is the same pager, linking to check.aspx.
            StringBuilder sb = new StringBuilder();
            int pagetotal = count / acinum;
            int num1 = count % acinum;
            if (num1 > 0) { pagetotal++; }
            sb.Append("<UL class=paginator>");
            for (int i = 1; i <= pagetotal; i++)
            {
                if (i == pagenum)
                { sb.Append("<LI class=current><a href='check.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>"); }
                else
                { sb.Append("<LI><a href='check.aspx?pgnum=" + i + "'>" + i + "</a></li>"); }
            }
            sb.Append("<a href='#'>>></a>");
            sb.Append("</ul>");
            return sb.ToString();
        }

        /// <summary>
        /// 获取格式化的bulletion字段
        /// </summary>
        /// <param name="bulletin"></param>
        /// <returns></returns>
        public static string Getbulletin(string bulletin)
        {
            string bulletion = "";
            if (bulletin != "")
            {
                // Braces and brackets are removed and '|' becomes ','. For example, "{a|b}" gives
                // "a,b".
                bulletion = bulletin.Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Replace("|", ",");
            }
            return bulletion;
        }
        /// <summary>
        /// 验证订单号是否存在
        /// </summary>
        /// <param name="orderid"></param>
        /// <returns></returns>
        public Maticsoft.Model.Order GetOrderid(string orderid)
        {
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            return dal.GetOrderid(orderid);
        }

        /// <summary>
        /// 转换datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Maticsoft.Model.Order> DataTableToList(DataTable dt)
        {
            List<Maticsoft.Model.Order> modelList = new List<Maticsoft.Model.Order>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Maticsoft.Model.Order model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Maticsoft.Model.Order();
                    // A DB null converts to "", so each empty check leaves the model default in
                    // place. Parsing uses the current culture.
                    if (dt.Rows[n]["Id"].ToString() != "")
                    {
                        model.Id = int.Parse(dt.Rows[n]["Id"].ToString());
                    }
                    model.Pay_id = dt.Rows[n]["Pay_id"].ToString();
                    model.Service = dt.Rows[n]["Service"].ToString();
                    if (dt.Rows[n]["User_id"].ToString() != "")
                    {
                        model.User_id = int.Parse(dt.Rows[n]["User_id"].ToString());
                    }
                    if (dt.Rows[n]["Admin_id"].ToString() != "")
                    {
                        model.Admin_id = int.Parse(dt.Rows[n]["Admin_id"].ToString());
                    }
                    if (dt.Rows[n]["Team_id"].ToString() != "")
                    {
                        model.Team_id = int.Parse(dt.Rows[n]["Team_id"].ToString());
                    }
                    if (dt.Rows[n]["City_id"].ToString() != "")
                    {
                        model.City_id = int.Parse(dt.Rows[n]["City_id"].ToString());
                    }
                    model.Card_id = dt.Rows[n]["Card_id"].ToString();
                    model.State = dt.Rows[n]["State"].ToString();
                    if (dt.Rows[n]["Quantity"].ToString() != "")
                    {
                        model.Quantity = int.Parse(dt.Rows[n]["Quantity"].ToString());
                    }
                    model.Realname = dt.Rows[n]["Realname"].ToString();
                    model.Mobile = dt.Rows[n]["Mobile"].ToString();
                    model.Zipcode = dt.Rows[n]["Zipcode"].ToString();
                    model.Address = dt.Rows[n]["Address"].ToString();
                    model.Express = dt.Rows[n]["Express"].ToString();
                    model.Express_xx = dt.Rows[n]["Express_xx"].ToString();
                    model.AdminReMark = dt.Rows[n]["adminremark"].ToString();
                    if (dt.Rows[n]["Express_id"].ToString() != "")
                    {
                        model.Express_id = int.Parse(dt.Rows[n]["Express_id"].ToString());
                    }
                    model.Express_no = dt.Rows[n]["Express_no"].ToString();
                    if (dt.Rows[n]["Price"].ToString() != "")
                    {
                        model.Price = decimal.Parse(dt.Rows[n]["Price"].ToString());
                    }
                    if (dt.Rows[n]["Money"].ToString() != "")
                    {
                        model.Money = decimal.Parse(dt.Rows[n]["Money"].ToString());
                    }
                    if (dt.Rows[n]["Origin"].ToString() != "")
                    {
                        model.Origin = decimal.Parse(dt.Rows[n]["Origin"].ToString());
                    }
                    if (dt.Rows[n]["Credit"].ToString() != "")
                    {
                        model.Credit = decimal.Parse(dt.Rows[n]["Credit"].ToString());
                    }
                    if (dt.Rows[n]["Card"].ToString() != "")
                    {
                        model.Card = decimal.Parse(dt.Rows[n]["Card"].ToString());
                    }
                    if (dt.Rows[n]["Fare"].ToString() != "")
                    {
                        model.Fare = decimal.Parse(dt.Rows[n]["Fare"].ToString());
                    }
                    model.Remark = dt.Rows[n]["Remark"].ToString();
                    if (dt.Rows[n]["Create_time"].ToString() != "")
                    {
                        model.Create_time = DateTime.Parse(dt.Rows[n]["Create_time"].ToString());
                    }
                    if (dt.Rows[n]["Pay_time"].ToString() != "")
                    {
                        model.Pay_time = DateTime.Parse(dt.Rows[n]["Pay_time"].ToString());
                    }
                    model.Ip_Address = dt.Rows[n]["IP_Address"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 检查用户是否邀请
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static bool Getinvite(int userid)
        {
            Invite invite = new Invite();
            Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();
            // True when an invite record is found for this user.
            if (invite.GetByfrom(userid) == null)
            { return false; }
            else
            { return true; }
        }

        /// <summary>
        /// 获取Post返回字符串
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetHttpPage(string url)
        {
           
            Encoding encode = Encoding.GetEncoding("utf-8");

            try
            {
                WebClient webClient = new WebClient();
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                WebHeaderCollection whc = webClient.Headers;
                byte[] postData = encode.GetBytes("");
                // Posts an empty form body and decodes the reply as UTF-8.
                byte[] responseData = webClient.UploadData(url, "POST", postData);

                return encode.GetString(responseData);
            }
            catch (Exception ex)
            {
                // Any failure returns the exception text in place of a body. Getxml then fails to
                // parse it and returns "".
                return ex.Message;
            }          
        }

        /// <summary>
        /// 检验余额是否足够支付
        /// </summary>
        /// <param name="yumoney"></param>
        /// <param name="summoney"></param>
        /// <returns></returns>
        public static bool isjudge(decimal yumoney, decimal summoney)
        {
            // Equal amounts count as enough.
            if (yumoney >= summoney)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 计算商品单价乘以数量得到的总商品价格
        /// </summary>
        /// <param name="price"></param>
        /// <param name="quantiy"></param>
        /// <returns></returns>
        public double Getmoney(double price, double quantiy)
        {
            // This works in double, not decimal.
            return price * quantiy;
        }

        /// <summary>
        /// 获取订单编号
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="temaid"></param>
        /// <param name="orderid"></param>
        /// <returns></returns>
        public string Getorder(int userid, int temaid, int orderid)
        {
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            Order order = new Order();
            // The layout is "teamid as userid as orderid as hhmmss", matching the split in AddFlow
            // and Updateorder. hh is the 12-hour clock.
            string order_id = temaid + "as" + userid + "as" + orderid + "as" + DateTime.Now.ToString("hhmmss");
            if (order.GetOrderid(order_id) != null)
            {
                return Getorder(userid, temaid, orderid);
            }
            else
                return order_id;
        }

        /// <summary>
        /// 获取订单物流信息的XML
        /// </summary>
        /// <param name="ename"></param>
        /// <param name="expressno"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string Getxml(string ename, string expressno, string type)
        {
            string url = "http://api.kuaidi100.com/apione?com=" + ename + "&nu=" + expressno + "&show=1";
            string result = "";

            string httpxml = GetHttpPage(url);

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, the response's external entities and DTDs are not fetched.
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.LoadXml(httpxml);
            }
            catch (Exception ex)
            {
                // A response that cannot be parsed yields "".
                return result;
            }
            XmlNodeList nodestute = xmldoc.DocumentElement.SelectNodes("/xml/status");

            XmlNodeList nodetim = xmldoc.DocumentElement.SelectNodes("/xml/data/time");
            XmlNodeList node = xmldoc.DocumentElement.SelectNodes("/xml/data/context");

            // Only status "1" produces output, and only the first time/context pair is used. Type
            // "0" gives a table row, "1" gives "time,context", and any other type gives "".
            if (nodestute.Item(0).InnerText == "1")
            {
                if (type == "0")
                {
                    result = result + "<tr><th>物流信息：</th>" + "<td>" + nodetim.Item(0).InnerText + "</td>" + "<td>" + node.Item(0).InnerText + "</td></tr>";
                }
                else if (type == "1")
                {
                    result = nodetim.Item(0).InnerText + "," + node.Item(0).InnerText;
                }
            }
            return result;
        }


        /// <summary>
        /// 获取订单详情
        /// </summary>
        /// <param name="User_id"></param>
        /// <returns></returns>
        public Maticsoft.Model.Order GetSuccessorder(int User_id)
        {
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            return dal.GetSuccessorder(User_id);
        }

        /// <summary>
        /// 减法求余额
        /// </summary>
        /// <param name="yumoney"></param>
        /// <param name="summoney"></param>
        /// <returns></returns>
        public decimal Getyumoney(decimal yumoney, decimal summoney)
        {
            // The result is summoney - yumoney, which is negative when yumoney is larger.
            return summoney - yumoney;
        }

        /// <summary>
        /// 获取已经下订单未支付的 订单的model
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="teamid"></param>
        /// <returns></returns>
        public static List<Maticsoft.Model.Order> GetUnpayModel(int userid, int teamid)
        {
            Order order = new Order();
            Maticsoft.DAL.Order dal = new Maticsoft.DAL.Order();
            return order.DataTableToList(dal.GetUnpayModel(userid, teamid));
        }

        /// <summary>
        /// 获取交易单号的应付金额
        /// </summary>
        /// <param name="payid"></param>
        /// <returns></returns>
        public static decimal GetPayPrice(string payid)
        {
            string message = string.Empty;
            // The initial value is never returned: every path either assigns price or throws.
            decimal price = 999999;
            if (payid.Length == 0)
            {
                message = "交易单号不能为空";
            }
            else
            {
                DataRowObject row = null;
                using (tuanDataBase db = new tuanDataBase(false))
                {
                    // Single quotes are doubled for the SQL literal.
                    row = db.SqlExecDataRow("select origin,[user].money as user_money from [order] inner join [user] on([order].user_id=[user].id) where pay_id='" + Helper.GetString(payid, "fdsafdsafdasfdas").Replace("'", "''") + "'");
                }
                if (row == null)
                {
                    message = "不存在此交易单号的订单";
                }
                else
                {
                    decimal userMoney = row.ToDecimal("user_money");
                    decimal origin = row.ToDecimal("origin");
                    // Part of the balance is applied only when it is positive but short of the
                    // total. For example, origin 100 with balance 30 leaves 70. Otherwise the full
                    // origin is due.
                    if (userMoney > 0 && userMoney < origin)
                    {
                        price = origin - userMoney;
                    }
                    else
                    {
                        price = origin;
                    }
                }
            }
            if (message.Length > 0)
            {
                throw new Exception(message);
            }
            return price;
        }

        /// <summary>
        /// 判断交易单号是否为购买订单
        /// </summary>
        /// <param name="payid"></param>
        /// <returns></returns>
        public static bool GetPayType(string payid)
        {
            if (payid.Length > 0)
            {
                // Field 2 equal to "0" marks a recharge, which gives false. Ids with fewer than 3
                // parts count as purchases.
                string[] ids = payid.Split(new string[] { "as" }, StringSplitOptions.RemoveEmptyEntries);
                if (ids.Length >= 3 && ids[2] == "0")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 分页查询订单
        /// </summary>
        public List<Maticsoft.Model.Order> SearchOrder(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
        {
            List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
            return dal.SearchOrder(pageSize, currentPage, fields, orderString, whereString, out count);
        }

        /// <summary>
        /// 分页查询订单（指定表名）
        /// </summary>
        public List<Maticsoft.Model.Order> SearchOrder1(int pageSize, int currentPage, string fields, string orderString, string whereString, string tablename, out int count)
        {
            List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
            return dal.SearchOrder1(pageSize, currentPage, fields, orderString, whereString, tablename, out count);
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="mobiles"></param>
        /// <param name="content"></param>
        public static bool SendSMS(List<string> mobiles, string content)
        {
            bool b = false;
            Maticsoft.Model.System model = new Maticsoft.Model.System();
            model = new System().GetModelByCache(1);
            // Nothing is sent unless both SMS account fields are set.
            if (model.smsuser == string.Empty || model.smspass == string.Empty)
            {
                return false;
            }
            string mobileString = string.Empty;
            for (int i = 0; i < mobiles.Count; i++)
            {
                // Numbers are joined with commas and the leading comma is removed, e.g. ["a","b"]
                // becomes "a,b". An empty list sends nothing and returns false.
                mobileString = mobileString + "," + mobiles[i];
            }
            if (mobileString != string.Empty)
            {
                mobileString = mobileString.Substring(1);
            }
            if (mobileString != string.Empty)
            {
                b = WebSiteHelper.SendSms(model.smsuser, model.smspass, mobileString, content);
            }
            return b;
        }

        /// <summary>
        /// 获取订单所有信息
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Maticsoft.Model.Order GetModel(int Id)
        {

            return dal.GetModel(Id);
        }

        /// <summary>
        /// 获取订单所有信息Cache
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Maticsoft.Model.Order GetModelByCache(int Id)
        {

            // The cache key is per order id. The lifetime is ModelCache minutes, as an absolute
            // expiry.
            string CacheKey = "OrderModel-" + Id;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(Id);
                    // A missing order is not cached, so it is queried again on every call.
                    // Exceptions are swallowed and give null.
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            return (Maticsoft.Model.Order)objModel;
        }

        /// <summary>
        /// 获取订单物流信息
        /// </summary>
        /// <param name="expressno"></param>
        /// <returns></returns>
        public Maticsoft.Model.Order GetExpressno(string expressno)
        {
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            return dal.GetExpressno(expressno);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllList()
        {
            return GetList("");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Order> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Maticsoft.Model.Order> GetList(int PageSize, int PageIndex, string strWhere)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            return dal.Exists(Id);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Maticsoft.Model.Order model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据及其订单明细
        /// </summary>
        public void Delete(int Id)
        {
            Maticsoft.Model.Order model = new Maticsoft.Model.Order();
            model = dal.GetModel(Id);
            // The order row is deleted first, then its detail rows.
            dal.Delete(Id);
            detaildal.DeletebyOrderid(Id);
        }

        /// <summary>
        /// 更新订单状态
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="service"></param>
        /// <param name="order"></param>
        /// <param name="money"></param>
        public void updatebyservice(string orderid, string service, string order, decimal money)
        {
            dal.updatebyservice(orderid, service, order, money);
        }

        /// <summary>
        /// 更新订单
        /// </summary>
        /// <param name="order_id"></param>
        /// <param name="money"></param>
        /// <param name="credit"></param>
        /// <param name="pay_id"></param>
        /// <param name="service"></param>
        public void updatebyorder(int order_id, decimal money, decimal credit, string pay_id, string service)
        {
            dal.updatebyorder(order_id, money, credit, pay_id, service);
        }


        /// <summary>
        /// 更新订单购买团购数量
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="num"></param>
        public static void UpdateNumber(int teamid,int num)
        {
            Maticsoft.Model.Team model = new Maticsoft.Model.Team();
            Team team = new Team();

            model = team.GetModel(teamid);
            // With Conduser "Y" the count goes up by one buyer per purchase, whatever the
            // quantity. With "N" it goes up by num units. Any other value leaves it unchanged.
            if (model.Conduser == "Y")
            {
                model.Now_number = model.Now_number + 1;
            }
            else if (model.Conduser == "N")
            {
                model.Now_number = model.Now_number + num;
            }
            // State becomes "success" once istuan reports the minimum reached. The team is saved
            // either way, so the new count is persisted.
            if (Team.istuan(Convert.ToInt32(model.Now_number.ToString()), Convert.ToInt32(model.Min_number)))
            {
                if (model.Conduser == "Y")
                {
                    model.State = "success";
                }
                else if (model.Conduser == "N")
                {
                    model.State = "success";
                }
                team.Update(model);
            }
            else
            {
                team.Update(model);
            }
        }


        /// <summary>
        /// 更新订单状态
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="amt"></param>
        /// <param name="service"></param>
        public static void Updateorder(string orderid, string amt, string service)
        {
            // ids[0] is the team, ids[1] the user, and ids[2] the order id or "0" for a recharge.
            string oid = orderid.Replace("as", ",");
            string[] ids = oid.Split(',');

            Order order = new Order();

            UserInfo user = new UserInfo();

            Maticsoft.Model.UserInfo userModel = new Maticsoft.Model.UserInfo();
            userModel = user.GetModel(Convert.ToInt32(ids[1]));

            if (ids[2] == "0")
            {
                Pay p = new Pay();
                // A recharge is processed only while no Pay exists under this pay id. AddPay below
                // stores it under that same id, so a repeated notification does not credit twice.
                if (p.GetModel(orderid) == null)
                {


                    // The recharge records a flow entry, then a pay record, then adds amt to the
                    // balance.
                    AddFlow(Convert.ToInt32(ids[1]), orderid, "income", decimal.Parse(amt), "charge");

                    AddPay(ids[2], orderid, WebSiteHelper.GetPayCnName(WebSiteHelper.GetPayType(service)), decimal.Parse(amt), "CNY", service);

                    user.Updatemoney(Convert.ToInt32(ids[1]), decimal.Parse(amt), userModel.Money);
                }

            }
            else
            {
                Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
                ordermodel = order.GetModel(Convert.ToInt32(ids[2]));
                // Only "unpay" orders go through, and the balance must cover the part of Origin
                // not paid by amt. For example, Origin 100 with amt 70 takes 30 from the balance.
                if (ordermodel.State == "unpay" && userModel.Money >= ordermodel.Origin - decimal.Parse(amt))
                {
                    decimal yu_money = ordermodel.Origin - decimal.Parse(amt);
                    user.Updatemoney(Convert.ToInt32(ids[1]), (0 - yu_money), userModel.Money);

                    // The flow entry records the full Origin as the expense.
                    AddFlow(Convert.ToInt32(ids[1]), orderid, "expense", decimal.Parse(ordermodel.Origin.ToString()), "buy");

                    AddPay(ids[2], orderid, WebSiteHelper.GetPayCnName(WebSiteHelper.GetPayType(ordermodel.Service)), decimal.Parse(amt), "CNY", ordermodel.Service);

                    order.updatebyorder(ordermodel.Id, decimal.Parse(amt), yu_money, orderid, service);
                    // This runs after AddFlow, so the invite check there still sees the user's
                    // pre-purchase Newbie flag.
                    user.updatestate(userModel.Id, "C");

                    Team team = new Team();
                    Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();
                    teamModel = team.GetModel(ordermodel.Team_id);

                    // Team_id 0 is a cart order. Each orderdetail row updates its own team's
                    // count, and no coupons are issued in this branch.
                    if (ordermodel.Team_id == 0 || ordermodel.Team_id.ToString() == "")
                    {
                        orderdetail orderdetail = new orderdetail();
                        Maticsoft.Model.orderdetail modelorderdetail = new Maticsoft.Model.orderdetail();
                        List<Maticsoft.Model.orderdetail> listorderdetail = new List<Maticsoft.Model.orderdetail>();
                        if (ordermodel.Team_id == 0 || ordermodel.Team_id.ToString() == "")
                        {
                            listorderdetail = orderdetail.Searchorderdetail(ordermodel.Id);
                            foreach (Maticsoft.Model.orderdetail item in listorderdetail)
                            {
                                UpdateNumber(Convert.ToInt32(item.Teamid), Convert.ToInt32(item.Num));

                                teamModel = team.GetModel(Convert.ToInt32(item.Teamid));
                                int min = teamModel.Min_number;
                                int max = teamModel.Max_number;
                                int now = teamModel.Now_number;
                                // Each timestamp is written only while its field is still empty.
                                // Close_time marks reaching Max_number and Reach_time marks
                                // reaching Min_number.
                                if (now >= max && teamModel.Close_time.ToString() == "")
                                {
                                    team.updateValue(item.Teamid.ToString(), "Close_time", DateTime.Now.ToString());
                                }
                                if (now >= min && teamModel.Reach_time.ToString() == "")
                                {
                                    team.updateValue(item.Teamid.ToString(), "Reach_time", DateTime.Now.ToString());
                                }
                            }
                        }
                    }
                    else
                    {
                        // GetCoupon itself calls UpdateNumber. The team is then reloaded so now,
                        // min and max reflect the new count.
                        GetCoupon(Convert.ToInt32(ids[0]), Convert.ToInt32(ordermodel.Quantity), Convert.ToInt32(ids[1]), Convert.ToInt32(ids[2]));
                        teamModel = team.GetModel(Convert.ToInt32(ordermodel.Team_id));
                        int min = teamModel.Min_number;
                        int max = teamModel.Max_number;
                        int now = teamModel.Now_number;

                        if (now >= max && teamModel.Close_time.ToString() == "")
                        {
                            team.updateValue(ordermodel.Team_id.ToString(), "Close_time", DateTime.Now.ToString());
                        }
                        if (now >= min && teamModel.Reach_time.ToString() == "")
                        {
                            team.updateValue(ordermodel.Team_id.ToString(), "Reach_time", DateTime.Now.ToString());
                        }
                    }
                }
            }

        }

        #endregion  ExtensionMethod
    }
}
