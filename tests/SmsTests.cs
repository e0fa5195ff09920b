using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using Xunit;

namespace Tests
{
    /// <summary>
    /// WebSiteHelper.SendSms creates the SMS module by name (ALSAREX.SMSHelper), which sends to the
    /// provider address set in SMSServiceUrl: here a listener on 127.0.0.1.
    /// </summary>
    public class SmsTests
    {
        /// <summary>
        /// A provider answer of 1 counts as sent; the -2 answer counts as not sent.
        /// </summary>
        const string Accepted = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<int xmlns=\"http://tempuri.org/\">1</int>";

        [Theory]
        [InlineData(Accepted, true)]
        [InlineData("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<int xmlns=\"http://tempuri.org/\">-2</int>", false)]
        public void SendSmsReachesProviderAndReportsItsAnswer(string answer, bool sent)
        {
            List<string> targets = new List<string>();
            using (LocalHttpServer provider = Provider(answer, targets))
            {
                // The password holds '&', so it reaches the provider intact only if it is escaped
                // in the query.
                Assert.Equal(sent, Utils.WebSiteHelper.SendSms("corp", "p&w", "13800000000", "团购券 123"));
            }
            Assert.Single(targets);
            Assert.StartsWith("/ws/linkWS.asmx/BatchSend?", targets[0]);
            // Decoded as gb2312, the encoding the Chinese content must arrive in for Content to
            // match.
            NameValueCollection q = HttpUtility.ParseQueryString(targets[0].Substring(targets[0].IndexOf('?')), Encoding.GetEncoding("gb2312"));
            Assert.Equal("corp", q["CorpID"]);
            Assert.Equal("p&w", q["pwd"]);
            Assert.Equal("13800000000", q["Mobile"]);
            Assert.Equal("团购券 123", q["Content"]);
        }

        [Fact]
        public void SendSmsWithoutPhoneSendsNothing()
        {
            List<string> targets = new List<string>();
            using (Provider("", targets))
            {
                Assert.False(Utils.WebSiteHelper.SendSms("corp", "pw", "", "x"));
            }
            // An empty phone number must not reach the provider at all.
            Assert.Empty(targets);
        }

        static LocalHttpServer Provider(string answer, List<string> targets)
        {
            // The listener may run the handler on another thread, hence the lock.
            LocalHttpServer server = new LocalHttpServer((target, body) => { lock (targets) targets.Add(target); return answer; });
            // Set after the listener starts, because its Url carries the port it got.
            TestSettings.Set("SMSServiceUrl", server.Url + "/ws/linkWS.asmx/BatchSend");
            return server;
        }
    }
}
