using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace tuan.Web.order.tenpay
{
    public partial class calbackUrl : tuanWeb.BasePage
    {
        private Maticsoft.BLL.UserInfo uifos = new Maticsoft.BLL.UserInfo();
        private Maticsoft.Model.UserInfo uifo = new Maticsoft.Model.UserInfo();
        private Maticsoft.Model.Order order = new Maticsoft.Model.Order();
        private Maticsoft.BLL.Order orders = new Maticsoft.BLL.Order();
        private Maticsoft.Model.System system = new Maticsoft.Model.System();
        private Maticsoft.BLL.System systems = new Maticsoft.BLL.System();

        global::tenpay.PayRequestHandler reqHandler;
        /// <summary>
        /// Read once when the page object is constructed.
        /// </summary>
        private string user = System.Web.HttpContext.Current.User.Identity.Name.ToString();//当前登录名
        /// <summary>
        /// X-Forwarded-For is used only when a Via header is also present, otherwise REMOTE_ADDR.
        /// The forwarded value is passed on as received.
        /// </summary>
        public static String getRealIp()
        {
            if (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null && System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                return System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
            else
                return System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a non-empty out_trade_no the page renders and nothing is sent to tenpay.
            if (Request.Form["out_trade_no"] != null && Request.Form["out_trade_no"].ToString() != "")
            {
                system = systems.GetModel(1);
                // The request is built only when settings row 1 exists, both tenpay merchant id
                // and key are non-empty, and total_fee is posted.
                if (system != null && Request.Form["total_fee"] != null&&system.tenpaymid!=""&&system.tenpaysec!=""&&Request.Form["total_fee"].ToString()!="")
                {

                    string strOrderNo = Utils.Helper.GetString(Request.Form["out_trade_no"], string.Empty);
                    string a = "9999999";
                    if (Maticsoft.BLL.Order.GetPayType(strOrderNo))
                    {
                        // Tenpay takes the amount in fen: a price of 12.50 becomes "1250".
                        // Convert.ToInt32 rounds halves to even, so 12.345 gives 1234.
                        a =Convert.ToInt32(Maticsoft.BLL.Order.GetPayPrice(strOrderNo) * 100).ToString();
                    }
                    else
                    {
                        // The posted total_fee is taken in yuan. Text that is not a number throws
                        // here.
                        a = Convert.ToInt32(Convert.ToDecimal(Request.Form["total_fee"]) * 100).ToString();
                    }
                    setName(system.tenpaymid, system.tenpaysec, Request.Form["out_trade_no"].ToString(),a);
                }
            }
        }

        /// <summary>
        /// Builds the signed tenpay payment request for one order and redirects the browser to it.
        /// money must already be in fen.
        /// </summary>
        private void setName(string bargainor_id1,string key1,string payId,string money)
        {
            string bargainor_id = bargainor_id1;
            string key = key1;
            //创建PayRequestHandler实例  
            string today =System.DateTime.Now.ToString("yyyyMMdd");
            // transaction_id is the merchant id, an 8-digit date, a 6-digit time and 4 random
            // characters, so two orders in the same second still differ.
            string time_end =System.DateTime.Now.ToString("HHmmss")+global::tenpay.TenpayUtil.BuildRandomStr(4);

            string sp_billno = payId;
            string transaction_id = bargainor_id + today + time_end;
            string return_url = WWWprefix+"order/tenpay/retunUrl.aspx";
            global::tenpay.PayRequestHandler reqHandler = new global::tenpay.PayRequestHandler(this.Context);
            reqHandler.setKey(key);
            reqHandler.init();

            //设置支付参数  
            reqHandler.setParameter("bargainor_id", bargainor_id);	//商户号  
            reqHandler.setParameter("sp_billno", sp_billno);			//商户订单号 
            reqHandler.setParameter("spbill_create_ip", getRealIp());	//发送财付通终端设备IP
            reqHandler.setParameter("transaction_id", transaction_id);//交易号
            reqHandler.setParameter("return_url", return_url);			//交易成功后返回地址  
            // The subject comes from the request, limited by SubString to 32.
            reqHandler.setParameter("desc",Utils.Helper.SubString( Utils.Helper.GetString(Request["subject"], string.Empty),32));	//商品名称	
           reqHandler.setParameter("total_fee", money);        //商品金额,以分为单位
            reqHandler.setParameter("cs", "utf-8");
            // The URL carries the parameters set above plus a signature made with the key given to
            // setKey.
            string requestUrl = reqHandler.getRequestURL();


            Response.Redirect(requestUrl);
        }
    }
}
