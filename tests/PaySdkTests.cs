using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The signature rules the payment callback pages rest on (order/alipay/notify, order/tenpay/retunUrl,
    /// order/yeepay/callback), used the way those pages use the SDK classes.
    /// </summary>
    public class PaySdkTests
    {
        private const string Key = "k3y-secret";

        private static string Hex(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        private static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create()) return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AlipayNotifySignMatchesOnlyUntamperedNotification(bool tamper)
        {
            // sorted, empty values and sign/sign_type left out, key appended directly
            string sign = Md5("notify_id=n1&out_trade_no=20261214&total_fee=10.00&trade_status=TRADE_SUCCESS" + Key);
            ArrayList form = new ArrayList { "trade_status=TRADE_SUCCESS", "out_trade_no=20261214", "body=",
                "total_fee=" + (tamper ? "0.01" : "10.00"), "notify_id=n1", "sign_type=MD5", "sign=" + sign };

            AlipayClass.AlipayNotify aliNotify = new AlipayClass.AlipayNotify(form, "n1", "p1", Key, "utf-8", "MD5", "https");

            Assert.Equal(!tamper, sign == aliNotify.Mysign);
        }

        /// <summary>Asks the gateway about a notification from an app domain whose appSettings hold AlipayGateway.</summary>
        public class GatewayProbe : MarshalByRefObject
        {
            public string NotifyVerify(string notifyId)
            {
                ArrayList form = new ArrayList { "notify_id=" + notifyId };
                return new AlipayClass.AlipayNotify(form, notifyId, "p1", Key, "utf-8", "MD5", "https").ResponseTxt;
            }
        }

        [Fact]
        public void AlipayGatewayConfirmsNotificationOnlyWhenItsConfiguredAddressAnswers()
        {
            Assert.NotEqual("true", new GatewayProbe().NotifyVerify("n2"));

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"AlipayGateway\" value=\""
                + prefix + "gateway.do\"/></appSettings></configuration>");
            AppDomain domain = AppDomain.CreateDomain("gateway", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(typeof(GatewayProbe).Assembly.Location),
                ConfigurationFile = config
            });
            string asked = null;
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                listener.GetContextAsync().ContinueWith(t =>
                {
                    asked = t.Result.Request.Url.Query;
                    byte[] body = Encoding.UTF8.GetBytes("true");
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                });
                try
                {
                    GatewayProbe remote = (GatewayProbe)domain.CreateInstanceAndUnwrap(typeof(GatewayProbe).Assembly.FullName, typeof(GatewayProbe).FullName);
                    Assert.Equal("true", remote.NotifyVerify("n2"));
                }
                finally
                {
                    AppDomain.Unload(domain);
                    File.Delete(config);
                }
            }
            Assert.Contains("service=notify_verify", asked);
            Assert.Contains("notify_id=n2", asked);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TenpayReturnSignVerifiesOnlyUntamperedParameters(bool tamper)
        {
            string signed = "bargainor_id=1200&pay_result=0&sp_billno=20261214&total_fee=1000&transaction_id=1200201612140001";
            string sign = Md5(signed + "&key=" + Key).ToUpper();
            string query = (tamper ? signed.Replace("total_fee=1000", "total_fee=1") : signed) + "&sign=" + sign;
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/order/tenpay/callback.aspx", query),
                new HttpResponse(new StringWriter()));

            tenpay.PayResponseHandler resHandler = new tenpay.PayResponseHandler(context);
            resHandler.setKey(Key);

            Assert.Equal(!tamper, resHandler.isTenpaySign());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void YeepayCallbackHmacVerifiesOnlyUntamperedParameters(bool tamper)
        {
            string hmac;
            using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(Key)))
            {
                hmac = Hex(h.ComputeHash(Encoding.UTF8.GetBytes("10001Buy1T150.00RMBteam202612142")));
            }

            com.yeepay.bank.BuyCallbackResult b = com.yeepay.bank.Buy.VerifyCallback("10001", "Buy", "1", "T1",
                tamper ? "0.01" : "50.00", "RMB", "team", "20261214", "", "", "2", "20261214120000", hmac, Key);

            Assert.Equal(!tamper, string.IsNullOrEmpty(b.ErrMsg));
        }
    }
}
