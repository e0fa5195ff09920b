using System;
using System.Net;
using System.Text;

namespace com.cyvilor.iposm.net
{
    /// <summary>
    /// 与支付网关的通讯
    /// </summary>
    public class CommUtil
    {
        /// <summary>
        /// 以表单方式 POST 报文，返回应答正文；连接或应答出错时返回空串
        /// </summary>
        /// <param name="url">网关地址</param>
        /// <param name="data">k=v&amp;k=v 报文</param>
        public string Post(string url, string data)
        {
            // Only WebException is caught. A failed connection and a non-success HTTP status both
            // give an empty string, while other exception types still reach the caller.
            try
            {
                using (WebClient client = new WebClient())
                {
                    // UTF-8 is used both to encode the posted body and to decode the reply.
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(url, "POST", data);
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
