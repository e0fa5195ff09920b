using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AlipayClass;

namespace Maticsoft.Web.order.alipay
{
    /// <summary>
    /// Builds a signed Alipay request URL from the posted order and redirects to it. If ASSystem is
    /// null, nothing is sent.
    /// </summary>
    public class pay : tuanWeb.FBasePage 
    {
        protected HtmlForm form1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.ASSystem != null)
            {
                #region 请求的参数变量
                string partner = this.ASSystem.alipaymid;
                string key = this.ASSystem.Alipaysec;
                string seller_email = this.ASSystem.alipayacc;

                string _input_charset = "utf-8";//字符编码格式 目前支持 GBK 或 utf-8

                string notify_url = this.WWWprefix+"order/alipay/notify.aspx"; //服务器异步通知页面路径
                string return_url = this.WWWprefix+"order/alipay/returnurl.aspx"; //页面跳转同步通知页面路径

                string show_url = "";//你网站商品的展示地址
                string sign_type = "MD5";//加密方式 不需修改

                NameValueCollection nvs = new SystemConfig().GetSystem();
                string antiphishing = "0";
                // Only the setting value "1" turns on anti-phishing. Any other value, or no value,
                // leaves it off.
                if (nvs["alipay_anti_phishing"] == "1")
                {
                    antiphishing = "1";
                }
                // Missing form fields make ToString throw, so these posts must include
                // out_trade_no, subject and body.
                string out_trade_no = Request.Form["out_trade_no"].ToString();//你的订单号
                string subject = Request.Form["subject"].ToString();//订单名称

                string body = Request.Form["body"].ToString();//订单描述 、订单详细、订单备注

                string total_fee = Request.Form["total_fee"];//总金额 单位精确到小数点后面两位
                // For orders where GetPayType is true, the posted amount is replaced by the price
                // from the order record.
                if (Maticsoft.BLL.Order.GetPayType(out_trade_no))
                {
                    total_fee = Maticsoft.BLL.Order.GetPayPrice(out_trade_no).ToString();
                }
                string paymethod = "bankPay";//默认支付方式：网银支付
                string defaultbank = "CMB";//默认网银 招商银行

                string query_timestamp = ""; //防钓鱼功能必要参数
                string exter_invoke_ip = "";
                // The timestamp and client IP are sent only with anti-phishing on. Otherwise both
                // stay empty.
                if (antiphishing == "1")
                {
                    query_timestamp = AlipayFunction.Query_timestamp(partner);
                    //客户端的IP地址
                    exter_invoke_ip = Request.UserHostAddress;
                }
                #endregion
                string show_price = "";
                string quantity = "";
                string item_url = "";
                string logistics_fee = "";
                string logistics_type = "";
                string logistics_payment = "";

                String sHtmlText = string.Empty;
                // Any value other than "1", including none, uses direct pay. Only "1" uses secured
                // transactions.
                if (nvs["alipay_SecuredTransactions"] != "1")
                {
                    #region 疯狂打包
                    sHtmlText = new AlipayService(partner, seller_email, return_url, notify_url, show_url, out_trade_no, subject, body,
                                       total_fee, paymethod, defaultbank, query_timestamp, exter_invoke_ip,
                                       show_price, quantity, item_url, logistics_fee, logistics_type, logistics_payment, key, _input_charset, sign_type).Create_url();

                    #endregion 
                }

                else
                {
                    #region 担保交易
                    string logistics_company = "";//物流公司
                    string receive_address = "";//收货人地址
                    string receive_name = "";//收货人
                    string receive_post = "";//邮编
                    string receive_phone = "";//收货人电话
                    string receive_mobile = "";//收货人手机

                    string trade_status = "";//双接口交易状态

                    // The arguments are positional: logistics fee "0", EXPRESS, SELLER_PAY and
                    // quantity "1". Their order must match the constructor.
                    sHtmlText = new AlipaySecuredTransactionsService(partner, seller_email, return_url, notify_url, show_url, out_trade_no, subject, body,
                                        total_fee, "0", "EXPRESS", "SELLER_PAY", "1",
                                        logistics_company, receive_address, receive_name, receive_post, receive_phone,
                                        receive_mobile, trade_status, quantity, show_price, item_url, string.Empty, string.Empty,
                                       key, _input_charset, sign_type).Create_url();
                    
                    #endregion 
                }
                Response.Redirect(sHtmlText);
              
            }
        }
    }
}
