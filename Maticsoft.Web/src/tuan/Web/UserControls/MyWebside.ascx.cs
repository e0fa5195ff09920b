using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;

namespace tuan.Web.UserControls
{
    public class MyWebside : System.Web.UI.UserControl
    {
        private string _Select;
        public string style = "";
        protected HtmlGenericControl account;
        protected HtmlGenericControl buy;
        protected HtmlGenericControl coupon;
        protected HtmlGenericControl credit;
        protected HtmlGenericControl order;
        protected HtmlGenericControl settings;
        protected void Page_Load(object sender, EventArgs e)
        {
            _system = sysmodel.GetSystem();
            // The "buy" item is visible only when navUserreview is exactly "1". A missing key, an
            // empty value or any other value hides it.
            if (_system["navUserreview"] != null && _system["navUserreview"].ToString() != "" && _system["navUserreview"].ToString() == "1")
            {
                buy.Visible = true;
            }
            else
            {
                buy.Visible = false;
            }
            // Exactly one tab gets class "current". "refer" marks the account tab. Any other
            // Select value, including null, falls to the order tab.
            switch (Select)
            {
                case "coupon":
                    coupon.Attributes.Add("class", "current");
                    break;
                case "buy":
                    buy.Attributes.Add("class", "current");
                    break;
                case "order":
                    order.Attributes.Add("class", "current");
                    break;
                case "refer":
                    account.Attributes.Add("class", "current");
                    break;
                case "credit":
                    credit.Attributes.Add("class", "current");
                    break;
                case "settings":
                    settings.Attributes.Add("class", "current");
                    break;
                default:
                    order.Attributes.Add("class", "current");
                    break;
            }
        }

        public string Select
        {
            get { return _Select; }
            set { _Select = value; }
        }
        Maticsoft.Web.SystemConfig sysmodel = new Maticsoft.Web.SystemConfig();
        NameValueCollection _system = new NameValueCollection();
    }
}
