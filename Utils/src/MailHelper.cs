using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Utils
{
    /// <summary>
    /// 邮件发送（SMTP）
    /// </summary>
    public class MailHelper
    {
        /// <summary>
        /// 发送 HTML 邮件，每个收件人一封
        /// </summary>
        /// <param name="success">全部发送成功时为 true</param>
        /// <returns>出错信息，成功时为空串</returns>
        public static string sendMail(string subject, string body, string from, List<string> to, string host, int port, string user, string password, bool ssl, string replyTo, ref bool success)
        {
            string error = string.Empty;
            // Reset first, so any exception leaves success false.
            success = false;
            try
            {
                // One client is reused for every recipient.
                SmtpClient client = new SmtpClient(host, port);
                client.EnableSsl = ssl;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.Credentials = new NetworkCredential(user, password);
                // One message per recipient, so no recipient sees the other addresses. The first
                // failure stops the loop: earlier messages stay sent, success stays false, and
                // only that error's message is returned.
                foreach (string address in to)
                {
                    using (MailMessage message = new MailMessage(from, address, subject, body))
                    {
                        message.IsBodyHtml = true;
                        message.BodyEncoding = Encoding.UTF8;
                        message.SubjectEncoding = Encoding.UTF8;
                        if (!string.IsNullOrEmpty(replyTo))
                        {
                            message.ReplyToList.Add(replyTo);
                        }
                        client.Send(message);
                    }
                }
                // Also true for an empty list, since nothing is attempted.
                success = true;
            }
            catch (Exception err)
            {
                error = err.Message;
            }
            return error;
        }
    }
}
