/*
 * Tests the mobile-payment client against HMAC signatures built the same way the client builds
 * them. Settings live on the object GlobalParam.getInstance returns, and the engine calls receive
 * none. That makes Merchant the required first step of each test, and changes carry over between
 * tests. The query test runs a local gateway that records the request and answers with a signed
 * reply. The test then checks the parsed result and the request's own hmac. The notification test
 * signs a field set and, in one case, alters it after signing.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using com.cyvilor.iposm.net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The mobile-payment client (com.cyvilor.iposm.net): requests go out signed (MD5 signType:
    /// HMAC-MD5 with the merchant key over the field values in the message's order), replies and
    /// notifications count only when their signature checks out with the configured key.
    /// </summary>
    public class MobilePayTests
    {
        const string Key = "k3y";

        /// <summary>
        /// Runs before any test in the class, so data.config is in place before GlobalParam is
        /// first used. Overwrite is true so a rerun over an existing copy does not throw.
        /// </summary>
        static MobilePayTests()
        {
            // GlobalParam reads the merchant settings from BaseDirectory + config\data.config (on the site, the site root's)
            string config = AppDomain.CurrentDomain.BaseDirectory + "config";
            Directory.CreateDirectory(config);
            File.Copy(Path.Combine(TestSettings.Root, "Maticsoft.Web", "web", "config", "data.config"), Path.Combine(config, "data.config"), true);
        }

        /// <summary>
        /// Every test calls this before the engine, since a previous test may have left a different
        /// key or commUrl.
        /// </summary>
        static GlobalParam Merchant(string key, string commUrl)
        {
            GlobalParam param = GlobalParam.getInstance();
            param.merchantId = "M100";
            param.signKey = key;
            param.signType = "MD5";
            param.version = "1.0.0";
            param.commUrl = commUrl;
            return param;
        }

        /// <summary>
        /// Values are joined with no separator, so empty strings add nothing: Sign("a", "", "b")
        /// signs "ab". The result is uppercased, which is why the request check compares ignoring
        /// case.
        /// </summary>
        static string Sign(params string[] values)
        {
            return PaymentTests.Hmac(Key, string.Concat(values)).ToUpper();
        }

        static MerchantQueryOrderReq Query()
        {
            MerchantQueryOrderReq query = new MerchantQueryOrderReq();
            query.callbackUrl = "http://127.0.0.1/order/mobile/callback.aspx";
            query.notifyUrl = "http://127.0.0.1/order/mobile/notify.aspx";
            query.ipAddress = "127.0.0.1";
            query.notifyEmail = "buyer@example.com";
            query.notifyMobile = "13800000000";
            query.orderId = "12as3as45as101010";
            return query;
        }

        [Fact]
        public void QueryOrderSendsSignedRequestAndReadsSignedReply()
        {
            string request = null;
            using (LocalHttpServer gateway = new LocalHttpServer((target, body) =>
            {
                // Kept so the request can be checked after the gateway is disposed.
                request = body;
                NameValueCollection r = HttpUtility.ParseQueryString(body);
                string payNo = "P778", status = "SUCCESS", amount = "1250", payDate = "20260301101010";
                // The empty values sit in the signature for fields the reply leaves out, such as
                // the one authorizeNo is read from. They keep the field order without changing the
                // signed text.
                string hmac = Sign(r["merchantId"], payNo, r["requestId"], "000000", "ok", "MD5", "ORDERSEARCH", "1.0.0", amount, "", "", "", "", r["orderId"], payDate, "", status);
                return "merchantId=" + r["merchantId"] + "&payNo=" + payNo + "&requestId=" + r["requestId"] + "&returnCode=000000&message=ok&signType=MD5&type=ORDERSEARCH&version=1.0.0"
                    + "&amount=" + amount + "&orderId=" + r["orderId"] + "&payDate=" + payDate + "&status=" + status + "&hmac=" + hmac;
            }))
            {
                Merchant(Key, gateway.Url + "/ips");
                MerchantPayResult result = CyviLorTransEngine.queryOrder(Query());

                Assert.Equal("SUCCESS", result.status);
                Assert.Equal("12as3as45as101010", result.orderId);
                // The reply's amount 1250 comes back as 12.5, one hundredth of the sent value.
                Assert.Equal(12.5, result.amount);
                Assert.Equal("P778", result.payNo);
                Assert.Null(result.authorizeNo);
            }
            NameValueCollection sent = HttpUtility.ParseQueryString(request);
            Assert.Equal("ORDERSEARCH", sent["type"]);
            Assert.Equal("M100", sent["merchantId"]);
            // The request is signed over its values in this fixed order, which differs from the
            // reply's order.
            Assert.Equal(Sign(sent["callbackUrl"], sent["ipAddress"], "M100", sent["notifyUrl"], sent["notifyEmail"], sent["notifyMobile"], sent["requestId"], "MD5", "ORDERSEARCH", "1.0.0", "12as3as45as101010"), sent["hmac"], StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void QueryOrderFailsWhenGatewayDoesNotAnswer()
        {
            // Nothing listens on the fresh port, so the connection fails and queryOrder throws a
            // plain Exception.
            Merchant(Key, "http://127.0.0.1:" + LocalHttpServer.FreePort() + "/ips");
            Exception e = Assert.Throws<Exception>(() => CyviLorTransEngine.queryOrder(Query()));
            Assert.Contains("服务器没有返回", e.Message);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NotificationCountsOnlyWithValidSignature(bool tampered)
        {
            // commUrl is null because payResult only checks the given fields and makes no request.
            Merchant(Key, null);
            string[] fields = { "merchantId", "M100", "payNo", "P9", "requestId", "6390", "returnCode", "000000", "message", "ok", "signType", "MD5",
                "type", "DODIRECTPAYMENT", "version", "1.0.0", "amount", "2990", "orderId", "7as8as9as101010", "payDate", "20260301101010", "status", "SUCCESS" };
            NameValueCollection notify = new NameValueCollection();
            for (int i = 0; i < fields.Length; i += 2) notify[fields[i]] = fields[i + 1];
            // Signed before tampering, so setting amount to "1" leaves the hmac matching the
            // original 2990 and the check must fail.
            notify["hmac"] = Sign("M100", "P9", "6390", "000000", "ok", "MD5", "DODIRECTPAYMENT", "1.0.0", "2990", "7as8as9as101010", "20260301101010", "SUCCESS");
            if (tampered)
            {
                notify["amount"] = "1";
            }

            if (!tampered)
            {
                MerchantPayResult result = CyviLorTransEngine.payResult(notify);
                Assert.Equal("7as8as9as101010", result.orderId);
                // 2990 in the notification is read as 29.9, as with the query reply.
                Assert.Equal(29.9, result.amount);
                Assert.Equal("SUCCESS", result.status);
            }
            else
            {
                Assert.Throws<Exception>(() => CyviLorTransEngine.payResult(notify));
            }
        }
    }
}
