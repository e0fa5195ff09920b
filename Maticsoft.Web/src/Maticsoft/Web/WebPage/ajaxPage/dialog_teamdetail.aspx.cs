using System;
namespace Maticsoft.Web.WebPage.ajaxPage
{
	/// <summary>
	/// dialog_teamdetail 的摘要说明。
	/// </summary>
	public partial class manage_ajax_dialog_teamdetail : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl begin_time;

		protected System.Web.UI.HtmlControls.HtmlGenericControl buycount;

		protected System.Web.UI.HtmlControls.HtmlGenericControl couponcount;

		protected System.Web.UI.HtmlControls.HtmlGenericControl couponcount_buycount;

		protected System.Web.UI.HtmlControls.HtmlGenericControl end_time;

		protected System.Web.UI.HtmlControls.HtmlGenericControl moneyit_cardpay;

		protected System.Web.UI.HtmlControls.HtmlGenericControl moneyit_creditpay;

		protected System.Web.UI.HtmlControls.HtmlGenericControl moneyit_onlinepay;

		protected System.Web.UI.HtmlControls.HtmlGenericControl moneyit_sumpay;

		protected System.Web.UI.HtmlControls.HtmlGenericControl smssubcount;

		protected System.Web.UI.HtmlControls.HtmlGenericControl state;

		protected System.Web.UI.HtmlControls.HtmlGenericControl subcount;

		protected System.Web.UI.HtmlControls.HtmlGenericControl system_couponname;

		protected System.Web.UI.HtmlControls.HtmlGenericControl team_market_price;

		protected System.Web.UI.HtmlControls.HtmlGenericControl team_max_number;

		protected System.Web.UI.HtmlControls.HtmlGenericControl team_min_number;

		protected System.Web.UI.HtmlControls.HtmlGenericControl team_now_number;

		protected System.Web.UI.HtmlControls.HtmlGenericControl team_team_price;

		protected System.Web.UI.HtmlControls.HtmlGenericControl title;

		/// <summary>
		/// Fills the dialog fields for team id. State text is set only for the listed state values;
		/// any other value leaves the state element as the markup has it.
		/// </summary>
		private void getContent(int id)
		{
			Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
			Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
		    
			Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

			teammodel = teambll.GetModel(id);
			this.title.InnerText = teammodel.Title;
			this.begin_time.InnerText = teammodel.Begin_time.ToString();
			this.end_time.InnerText = teammodel.End_time.ToString();
			if (teammodel.State=="soldout")
		    {
                this.state.InnerText = "已售完";
		    }

            if (teammodel.State == "failure")
            {
                this.state.InnerText = "失败项目";
            }
            if (teammodel.State == "refund")
            {
                this.state.InnerText = "退款";
            }
            if (teammodel.State == "未售完")
            {
                this.state.InnerText = "无";
            }
            if (teammodel.State == "success")
            {
                this.state.InnerText = "成功项目";
            }

			this.team_min_number.InnerText = teammodel.Min_number.ToString();
			this.team_max_number.InnerText = teammodel.Max_number.ToString();
			this.team_market_price.InnerText = teammodel.Market_price.ToString();
			this.team_team_price.InnerText = teammodel.Team_price.ToString();
			this.team_now_number.InnerText = teammodel.Now_number.ToString();
		    // Buyonce "Y" shows Now_number as the buy count and leaves the payment totals
		    // unfilled. Otherwise everything is summed from the team's orders.
		    if (teammodel.Buyonce == "Y")
		    {
                this.buycount.InnerText = teammodel.Now_number.ToString();
		    }
		    else
		    {
		        int _buycount = 0;
                decimal _moneyit = new decimal(0);
                decimal _credit = new decimal(0);
                decimal _cardit = new decimal(0);

                // Sums quantity, money, credit and card over every order of this team; with no
                // orders, all totals show 0.
                foreach (var item1 in orderbll.GetModelList("Team_id=" + teammodel.Id))
                {
                    _buycount += Convert.ToInt32(item1.Quantity);
                    _moneyit += Convert.ToDecimal(item1.Money);
                    _credit += Convert.ToDecimal(item1.Credit);
                    _cardit += Convert.ToDecimal(item1.Card);
                }
                this.moneyit_creditpay.InnerText = Convert.ToString(_cardit);
                this.moneyit_onlinepay.InnerText = Convert.ToString(_moneyit);
                this.moneyit_creditpay.InnerText = Convert.ToString(_credit);
                // The total is online money plus credit only; card amounts are shown apart and not
                // added in. Example: Money 10 and 5 with Credit 2 gives 17.
                this.moneyit_sumpay.InnerText = Convert.ToString(_moneyit + _credit);
                this.moneyit_cardpay.InnerText = Convert.ToString(_cardit);
                this.buycount.InnerText = _buycount.ToString();
		    }
			
		
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Fills the dialog only when an id is given. int.Parse throws on a non-numeric id.
			if (Request.QueryString["id"]!=null)
			{
				getContent(int.Parse(Request.QueryString["id"].ToString()));
			}
		}
	}
}
