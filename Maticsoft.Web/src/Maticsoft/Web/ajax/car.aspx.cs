namespace Maticsoft.Web.ajax
{
    using System;
    using System.Collections.Generic;

    using Maticsoft.BLL;
    using Maticsoft.Model;

    using tuanWeb;

    using Utils;

    /// <summary>
    /// 购物车
    /// </summary>
    public class car : BasePage
    {
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public List<Maticsoft.Model.Car> carlist = new List<Maticsoft.Model.Car>();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        #region 加入购物车
        public void AddCar(string teamid)
        {
            // Judge redirects to the index page when the id has no deal; a non-numeric id throws
            // FormatException in Convert.ToInt32.
            this.Judge(Convert.ToInt32(teamid));
            teammodel = teambll.GetModel(Convert.ToInt32(teamid));
            // Coupon-delivery and "seconds" deals skip the cart and go straight to the buy page.
            if (teammodel.Delivery == "coupon" || teammodel.Team_type=="seconds")
            {
                Response.Redirect("../team/buy.aspx?id=" + teammodel.Id);
            }
            else {


                string fee = "";
                fee = teammodel.Fare.ToString();
                // Adds the deal with quantity "1", keeping its fare and free-shipping threshold in
                // the cookie for GetFarfee.
                CookieCar.AddProductToCar(teamid, "1", "", teammodel.Team_price, teammodel.Image, teammodel.Per_number.ToString(), teammodel.Farefree.ToString(), fee);
                Response.Redirect("../shopcart/show.aspx");
            
            }
           
        }
        #endregion 
        #region 购物车删除
        /// <summary>
        /// 删除购物车
        /// </summary>
        public void delete(string teamid)
        {

            CookieCar.DeleteProduct(teamid);
            Response.Redirect("../shopcart/show.aspx");
        }
        #endregion
        #region 运费
        /// <summary>
        /// 获得运费
        /// </summary>
        /// <returns>运费</returns>
        public decimal GetFarfee(string teamid, int n, string fare)
        {
            decimal fees = 0;
            int total = 0;
            try
            {
                carlist = CookieCar.GetCarData();

                decimal[] fee = new decimal[carlist.Count];
                for (int i = 0; i < carlist.Count; i++)
                {
                    if (carlist[i].Qid == teamid)
                    {
                        total += n;
                        fee[i] = decimal.Parse(fare);

                    }
                    else
                    {
                        fee[i] = decimal.Parse(carlist[i].Fee);
                        // The quantity is the second comma-separated field of the product info.
                        total += Convert.ToInt32(CookieCar.GetProductInfo(carlist[i].Qid).Split(',')[1]);
                    }
                }
                // The fee used is whichever comes first after Utility.sort.
                fee = Utility.sort(fee);
                fees = fee[0];
                int per = Convert.ToInt32(CookieCar.GetProid(fees.ToString()));
                if (total >= per)
                {
                    return 0;
                }
                fees = fee[0];
            }
            catch (Exception) { }
            return fees;
        }
        #endregion

        #region 更新一个团购券数量
        /// <summary>
        /// Rewrites the cart entry with the new quantity and current deal data, then answers with a
        /// JSON "eval" payload that calls toal() on the client.
        /// </summary>
        public void update(string teamid, int num)
        {
            teammodel = teambll.GetModel(Convert.ToInt32(teamid));

            string fee = "fee";
            fee = teammodel.Fare.ToString();
            CookieCar.UpdateQuantity(teamid, num, "", teammodel.Team_price, teammodel.Image, teammodel.Per_number.ToString(), teammodel.Farefree.ToString(), fee);

            Response.Write(WebSiteHelper.GetJson("toal();", "eval"));
        }
        #endregion


        public void Judge(int teamid)
        {
            teammodel = teambll.GetModel(teamid);
            if (teammodel == null)
            {
                SetError("没有该项目");
                Response.Redirect("/index.aspx");
                Response.End();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Page.IsPostBack)
            {

                if (Request["id"] != null)
                {
                    AddCar(Request["id"].ToString());
                }
                if (Request["delid"] != null)
                {
                    delete(Request["delid"].ToString());
                }
                // Response.Redirect(url) ends the request, so at most one branch takes effect; a
                // request with none of these parameters also lands on the cart page.
                if (Request["proid"] != null && Request["num"] != null && Request["proid"] != "" && Request["num"] != "")
                {
                    this.update(Request["proid"].ToString(), Convert.ToInt32(Request["num"]));
                }
                else
                {
                    Response.Redirect("../shopcart/show.aspx");
                }
            }
        }
    }
}
