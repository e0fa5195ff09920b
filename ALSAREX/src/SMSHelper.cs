using System;
using System.Text;
using System.Data;

namespace ALSAREX
{
    /// <summary>
    /// Only SendSMS talks to the gateway here; it sends one request with the account, the mobile
    /// list and the message.
    /// </summary>
    public class SMSHelper : Module.ISMS
    {
        /// <summary>
        /// 短信平台的批量发送地址，可由 appSettings["SMSServiceUrl"] 指定
        /// </summary>
        private static string ServiceUrl
        {
            get
            {
                // A missing or empty SMSServiceUrl setting falls back to the built-in batch-send
                // address.
                string url = System.Configuration.ConfigurationManager.AppSettings["SMSServiceUrl"];
                return string.IsNullOrEmpty(url) ? "http://web.e-qi.cn/ws/linkWS.asmx/BatchSend" : url;
            }
        }

        public decimal GetCredit(string username, string password)
        {
            throw new NotImplementedException();
        }

        public System.Data.DataTable GetJournal(string username, string password, int page)
        {
            throw new NotImplementedException();
        }

        public decimal GetPrice(string username, string password)
        {
            throw new NotImplementedException();
        }

        public bool ModifyPassword(string username, string oldpassword, string newpassword)
        {
            throw new NotImplementedException();
        }
        public bool SendSMS(string username, string password, string mobiles, string content)
        {
            //以GB2312编码发送短信
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
            // The UTF-8 bytes are converted to GB2312 and then percent-encoded as raw bytes, so
            // the query carries GB2312 escapes. Characters GB2312 lacks are replaced during
            // conversion.
            content = System.Web.HttpUtility.UrlEncode(System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.GetEncoding("gb2312"), bytes));
            // Only the account, password and mobiles are encoded here, because content was already
            // encoded above. Cell and SendTime are always sent empty.
            string url = string.Format(ServiceUrl + "?CorpID={0}&pwd={1}&Mobile={2}&Content={3}&Cell=&SendTime=", System.Web.HttpUtility.UrlEncode(username), System.Web.HttpUtility.UrlEncode(password), System.Web.HttpUtility.UrlEncode(mobiles), content);
            string result = string.Empty;
            int connectErrorCount = 0;//出现连接错误时重新连接
            // There are at most four attempts, with a 500 ms pause after each failure, including
            // the last. After four failures result stays empty.
            while (true)
            {
                try
                {
                    System.Net.WebClient MyWebClient = new System.Net.WebClient();//创建WebClient实例myWebClient
                    result = MyWebClient.DownloadString(url);
                    break;

                }
                catch (System.Exception ex)
                {
                    System.Threading.Thread.Sleep(500);
                    connectErrorCount++;
                    if (connectErrorCount > 3)
                        break;
                }
            }

            content = result;
            var response = false;
            // Success means the body matches this exact XML text, CRLF included. Any other reply,
            // or no reply at all, gives false.
            if (content == "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<int xmlns=\"http://tempuri.org/\">1</int>") response = true;
            return response;
        }
    }
}
