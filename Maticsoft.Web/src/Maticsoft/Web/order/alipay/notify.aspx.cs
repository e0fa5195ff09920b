using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using Maticsoft.Web;

namespace Maticsoft.Web.order.alipay
{
    public partial class notify : tuanWeb.BasePage
    {
        #region 返回页面Request.Form的参数（转换成字符串数组）
        /// <summary>
        /// 返回页面Request.Form的参数（转换成字符串数组）
        /// </summary>
        /// <returns></returns>
        public ArrayList GetRequestPost()
        {
            // Each posted field becomes a "name=value" entry in key order. The same list feeds the
            // signature check and the log line.
            int i = 0;
            ArrayList sArayList = new ArrayList();
            System.Collections.Specialized.NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = Request.Form;
            // Get names of all forms into a string array.
            String[] requestItem = Request.Form.AllKeys;
            for (i = 0; i < requestItem.Length; i++)
            {
                sArayList.Add(requestItem[i] + "=" + Request.Form[requestItem[i]]);
            }
            return sArayList;
        }
        #endregion

        #region 写log
        /// <summary>
        /// One lock is shared by all requests to this page, so concurrent notifications do not
        /// collide when creating the folder or appending to the same daily file.
        /// </summary>
        private static readonly object logLock = new object();

        /// <summary>
        /// 写log
        /// </summary>
        /// <param name="sArrary"></param>
        /// <param name="result"></param>
        private void log(ArrayList sArrary, String result)
        {
            lock (logLock)
            {
                string log_path = Server.MapPath("~/alipaylog");
                if (!Directory.Exists(log_path))
                {
                    Directory.CreateDirectory(log_path);
                }
            }
            // There is one log file per day, named by the server's local date in yyyyMMdd form.
            string strFilePath = Server.MapPath("~/alipaylog/" + DateTime.Now.ToString("yyyyMMdd") + ".config");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < sArrary.Count; i++)
            {
                // Each entry is prefixed with "&", so the logged line reads like a query string,
                // and the outcome text follows it.
                sb.Append("&" + sArrary[i]);
            }
            lock (logLock)
            {
                File.AppendAllText(strFilePath, sb.ToString() + result);
            }
        }
        #endregion

        #region OnLoad
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            System.Collections.Specialized.NameValueCollection web_config_section = new Maticsoft.Web.SystemConfig().GetSystem();
            ArrayList result = GetRequestPost();
            string partner = ASSystem.alipaymid;//合作伙伴id
            string key = ASSystem.Alipaysec; //安全校验码
            string input_charset = "utf-8";                //网站编码集
            string sign_type = "MD5";                           //加密方式     
            string transport = "https";                         //访问模式,你可以根据自己的服务器是否支持ssl访问而选择http以及https访问模式(系统默认https)

            // A request with no form fields is not treated as a notification and gets a plain text
            // reply.
            if (result.Count > 0)//判断是否有带返回参数
            {

                AlipayClass.AlipayNotify aliNotify = new AlipayClass.AlipayNotify(result, Request.Form["notify_id"], partner, key, input_charset, sign_type, transport);
                string responseTxt = aliNotify.ResponseTxt;//'获取远程服务器ATN结果，验证是否是支付宝服务器发来的请求
                string sign = Request.Form["sign"];//获取支付宝反馈回来的sign结果
                string mysign = aliNotify.Mysign;  //获取本站根据相同的参数，通过相同的加密文件和密钥，加密之后的结果

                // Both checks must pass: the remote ATN answer must be "true" and the posted sign
                // must equal the locally computed one. If either fails, the request is logged and
                // answered "fail".
                if (responseTxt == "true" && sign == mysign)//比较支付宝反馈回来的sign验签结果和本站根据公钥计算出的验签结果是否相同
                {
                    //解析notify包含的参数
                    string trade_no = Request.Form["trade_no"];      //支付宝交易号
                    string out_trade_no = Request.Form["out_trade_no"];   //获取订单号
                    string total_fee = Request.Form["total_fee"];        //获取总金额
                    string subject = Request.Form["subject"];        //商品名称、订单名称
                    string body = Request.Form["body"];          //商品描述、订单备注、描述
                    string buyer_email = Request.Form["buyer_email"];    //买家支付宝账号
                    string trade_status = Request.Form["trade_status"];  //交易状态

                    // Any other status is still answered "success" (see below), but the order is
                    // left unchanged and nothing is logged.
                    if (Request.Form["trade_status"] == "TRADE_FINISHED" || Request.Form["trade_status"] == "TRADE_SUCCESS" || Request.Form["trade_status"] == "WAIT_SELLER_SEND_GOODS")  //只有当交易状态为TRADE_FINISHED、TRADE_SUCCESS、WAIT_SELLER_SEND_GOODS的时候为交易成功
                    {
                        #region  如果要求外部发货时进行操作
                        // When the setting is "1" and the goods await shipment, the page asks the
                        // platform to confirm shipment and does not update the order on this
                        // branch.
                        if (web_config_section["alipay_Manual_SecuredTransactions"] == "1" && Request.Form["trade_status"] == "WAIT_SELLER_SEND_GOODS")
                        {

                            #region
                            AlipayClass.AlipayService_Send myClass = new AlipayClass.AlipayService_Send(partner, trade_no, string.Empty, string.Empty, "EXPRESS", string.Empty, key, "utf-8", "md5"); //实例化AlipayService_Send类

                            string xml_url = myClass.Create_url();  //利用send_goods_confirm_by_platform.create_url()方法，创建了Post到支付宝的xml网页地址。

                            XmlTextReader Reader = new XmlTextReader(xml_url);  //利用XmlTextReader来解析Xml       
                            // DTDs in the platform's XML reply are ignored rather than processed.
                            Reader.DtdProcessing = DtdProcessing.Ignore;

                            XmlDocument xmlDoc = new XmlDocument();

                            xmlDoc.Load(Reader);  //基于Xml文档创建XmlDocument对象

                            //如果加载Xml文档成功执行如下操作。
                            if (xmlDoc.SelectSingleNode("/alipay/is_success").InnerText == "T")
                            {
                                Response.Write("success");  //如果发送成功打印success。
                                log(result, "\r\n通知成功,发货也成功responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");  //交易成功  
                            }
                            else
                            {
                                // If the shipment confirmation fails, "success" is not written, so
                                // the reply body is empty. The request URL and reply XML are kept
                                // in the log.
                                log(result, "\r\n通知成功,发货失败" + xml_url + xmlDoc.OuterXml + "responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");  //发货失败  
                            }


                            #endregion
                        }
                        else
                        {
                            //如果订单暂未发货给予状态变更
                            if (out_trade_no.Length > 0)
                            {
                                // The order is updated only when an order number was posted. The
                                // amount is passed on as the posted text.
                                Maticsoft.BLL.Order.Updateorder(out_trade_no, total_fee, "alipay");

                            }

                            Response.Write("success");  //如果没有要求外部发货则打印success。
                            log(result, "\r\n通知成功,responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");  //交易成功  
                        }
                        #endregion

                    }
                    else
                    {
                        Response.Write("success");
                    }
                }
                else
                {
                    log(result, "\r\n通知失败,responseTxt=" + responseTxt + ",sign=" + sign + ",mysign=" + mysign + "\r\n");  //验证失败
                    Response.Write("fail");       //如果验签错误则打印fail。
                }
            }
            else
            {
                Response.Write("无通知参数");
            }
            // Ending here keeps the page markup out of the reply, so the body holds only the
            // status word.
            Response.End();
        }
        #endregion
    }
}
