using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
    
namespace tuan.Web.WebPage.UserControls
{
    public partial class ordermenu : System.Web.UI.UserControl
    {
        protected int menu = 1;
        protected string title = "所有订单";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Values 1 to 9 set a matching title. Any other value leaves the previous title unchanged.
        /// Set Title after Menu, because setting Menu overwrites it.
        /// </summary>
        public int Menu
        {
            get { return menu; }
            set
            {
                menu = value;
                switch (menu)
                {
                    case 1: title = "所有订单"; break;
                    case 2: title = "所有付款订单"; break;
                    case 3: title = "所有未付订单"; break;
                    case 4: title = "用户取消订单"; break;
                    case 5: title = "退款订单"; break;
                    case 6: title = "未选择快递公司"; break;
                    case 7: title = "未打印(注:已选快递公司未点击打印)"; break;
                    case 8: title = "已发货(注:已选快递公司并填写快递单号)"; break;
                    case 9: title = "未发货(注:未选择快递公司或未填写快递单号的订单)"; break;
                }
            }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
      
    }
}
