using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Tests
{
    /// <summary>Paying an order on the running site: the pay page hands it to the gateway the
    /// settings enable, signed with the merchant key; a gateway's notification signed with that key
    /// marks it paid, a tampered one changes nothing.</summary>
    [Collection("Site")]
    public class PaymentTests
    {
        const string Key = "pay-key";
        /// <summary>
        /// xUnit builds a new instance for every test, so shared state is static. The lock and the
        /// null check on buyer make the setup run once per run.
        /// </summary>
        static readonly object setup = new object();
        static Browser buyer;
        static LocalHttpServer mobile;
        static string mobileRequest;
        readonly SiteFixture site;

        public PaymentTests(SiteFixture site)
        {
            this.site = site;
            site.EnsureInstalled();
            lock (setup)
            {
                if (buyer != null) return;
                // Every gateway gets Key as its secret, so notifications signed with Key verify
                // and ones signed with any other key fail.
                site.Sql("update [System] set alipaymid='2088', Alipaysec=@p0, alipayacc='seller@example.com', tenpaymid='1200', tenpaysec=@p0,"
                    + " yeepaymid='1000', yeepaysec=@p0, chinabankmid='2001', chinabanksec=@p0", Key);
                // the mobile platform's merchant id, key and product live in config/data.config, its
                // addresses in bin/MerchantInfo.xml (both read once a run): the platform is this listener,
                // which gives a session signed with the key to every request
                site.DataConfig("chinamobilepay_id", "M100", "chinamobilepay_sec", Key, "chinamobil_id", "P1", "chinamobil_desc", "deal");
                mobile = new LocalHttpServer((target, body) =>
                {
                    mobileRequest = body;
                    NameValueCollection r = Pairs(body);
                    // The reply's hmac covers merchantId, requestId, returnCode, message,
                    // signType, type, version and SESSIONID, concatenated in that order.
                    return "merchantId=" + r["merchantId"] + "&requestId=" + r["requestId"] + "&returnCode=000000&message=ok&signType=MD5&type=" + r["type"]
                        + "&version=1.0.0&SESSIONID=S1&hmac=" + Hmac(Key, r["merchantId"] + r["requestId"] + "000000okMD5" + r["type"] + "1.0.0S1");
                });
                string merchantInfo = Path.Combine(site.SiteRoot, "bin", "MerchantInfo.xml");
                // Points the platform addresses at this listener. Because the file is read once a
                // run, this happens inside the one-time setup.
                File.WriteAllText(merchantInfo, File.ReadAllText(merchantInfo).Replace("http://127.0.0.1:9/", mobile.Url + "/"));
                buyer = site.User();
            }
        }

        [Theory]
        [InlineData("alipay", "/order/alipay/pay.aspx", "total_fee", "50.00", "sign")]
        [InlineData("tenpay", "/order/tenpay/callbackUrl.aspx", "total_fee", "5000", "sign")]
        [InlineData("yeepay", "/order/yeepay/pay.aspx", "p3_Amt", "50.00", "hmac")]
        [InlineData("chinabank", "/order/chinabank/Send.aspx", "v_amount", "50.00", "v_md5info")]
        [InlineData("chinamobilepay", "/order/mobile/pay.aspx", "amount", "5000", "hmac")]
        [InlineData("alipay", null, null, null, null)]
        public void PayPageSendsTheOrderToTheEnabledGatewaySignedWithTheMerchantKey(string service, string handoff, string amountField, string amount, string signField)
        {
            int id;
            NewOrder(service, out id);
            if (handoff == null)
            {
                // The rest of the class expects alipaymid to be set, so it is put back before any
                // assert can fail and leave it cleared.
                site.Sql("update [System] set alipaymid=''");
                buyer.Get("/order/pay.aspx?orderid=" + id);
                site.Sql("update [System] set alipaymid='2088'");
                Assert.Contains("请您选择支付方式", buyer.Body);
                Assert.DoesNotContain("/order/alipay/pay.aspx", buyer.Body);
                return;
            }
            buyer.Get("/order/pay.aspx?orderid=" + id);
            // Singleline lets .*? span lines; the lazy match stops at the first closing form tag.
            string form = Regex.Match(buyer.Body, "<form action=\"" + handoff + "\".*?</form>", RegexOptions.Singleline).Value;
            List<string> fields = new List<string>();
            foreach (Match m in Regex.Matches(form, "name=\"(\\w+)\" value=\"([^\"]*)\""))
                fields.AddRange(new[] { m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value) });
            // With redirects not followed, Location keeps the gateway address instead of the
            // browser going there.
            buyer.Follow = false;
            buyer.Post(handoff, fields.ToArray());
            buyer.Follow = true;
            string location = buyer.Location;
            NameValueCollection q;
            if (service == "chinamobilepay")
            {
                // the page asks the platform for a payment session (signed request), then sends the buyer there
                Assert.Equal(mobile.Url + "/ips/web?SESSIONID=S1", location);
                q = Pairs(mobileRequest);
            }
            else
            {
                Assert.StartsWith(service == "alipay" ? site.Alipay.Url : "http://127.0.0.1:9/", location);
                q = HttpUtility.ParseQueryString(new Uri(location).Query);
            }
            // The ¥50 rest: gateways that take yuan get "50.00", those that take cents get "5000".
            Assert.Equal(amount, q[amountField]);
            // One signing rule per gateway. alipay: MD5 of the sorted pairs with the key appended,
            // lowercase. tenpay: the same with "&key=" before the key, uppercase. yeepay: HMAC
            // over a fixed field list. chinabank: MD5 of four fields and the key. Mobile: HMAC
            // over every sent value in order except hmac and merchantCert.
            string expected = service == "alipay" ? Md5(Sorted(q) + Key)
                : service == "tenpay" ? Md5(Sorted(q) + "&key=" + Key).ToUpper()
                : service == "yeepay" ? Hmac(Key, string.Concat(new[] { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_Cur", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "p9_SAF", "pa_MP", "pd_FrpId", "pr_NeedResponse" }.Select(n => q[n])))
                : service == "chinabank" ? Md5(q["v_amount"] + q["v_moneytype"] + q["v_oid"] + q["v_mid"] + q["v_url"] + Key).ToUpper()
                : Hmac(Key, string.Concat(q.AllKeys.Where(k => k != "hmac" && k != "merchantCert").Select(k => q[k])));
            // The final argument makes the comparison ignore case, since gateways differ in hex
            // case.
            Assert.Equal(expected, q[signField], true);
        }

        [Fact]
        public void CheckPageOffersYeepayAndMobilePayAndYeepayChosenThereReachesTheYeepayForm()
        {
            Browser b = site.User();
            int order = b.Buy(site.Deal("Team_price", 50), 1);
            Assert.Contains("<input type=\"radio\" name=\"paytype\" value=\"chinamobilepay\" />手机支付", b.Body);
            // An empty pd_FrpId still leads to the yeepay form.
            b.PostBack("/order/check.aspx?id=" + order, "pd_FrpId", "", "btnPay", "确认订单，付款");
            Assert.Equal("/order/pay.aspx?orderid=" + order + "&pd_FrpId=", b.Url);
            Assert.Contains("<form action=\"/order/yeepay/pay.aspx\"", b.Body);
        }

        [Theory]
        [InlineData("alipay")]
        [InlineData("tenpay")]
        [InlineData("yeepay")]
        [InlineData("chinabank")]
        [InlineData("chinamobilepay")]
        public void NotificationSignedWithTheMerchantKeyMarksTheOrderPaidIssuesItsCouponsAndRecordsTheFlowAnotherSignatureChangesNothing(string service)
        {
            int id;
            string payId = NewOrder(service, out id);
            string path;
            Dictionary<string, string> n = Notification(service, payId, Key, out path), tampered = Notification(service, payId, "other-key", out path);
            bool get = service == "tenpay" || service == "yeepay";
            // The tampered notification goes first. Once the order is paid, a rejected
            // notification could no longer be told from an accepted one.
            Send(path, tampered, get);
            Assert.Equal("unpay", site.Sql("select State from [Order] where Id=@p0", id));
            if (service == "alipay")
            {
                // signed with the key, but a notification the gateway did not send
                Dictionary<string, string> unsent = new Dictionary<string, string>(n);
                // Re-signed with the right key, so only notify_id tells it apart from the
                // notification that counts.
                unsent["notify_id"] = "N2";
                unsent["sign"] = Md5(Sorted(unsent) + Key);
                Send(path, unsent, get);
                Assert.Equal("unpay", site.Sql("select State from [Order] where Id=@p0", id));
            }
            Send(path, n, get);
            Assert.Equal("pay", site.Sql("select State from [Order] where Id=@p0", id));
            // Two coupons for quantity 2. The flow records 100: the ¥50 balance plus the ¥50
            // notified.
            Assert.Equal(2, Convert.ToInt32(site.Sql("select count(*) from Coupon where Order_id=@p0", id)));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Flow where Detail_id=@p0 and Action='buy' and Money=100", payId)));
        }

        /// <summary>What the gateway sends when the order's rest (¥50, the buyer has ¥50) is paid,
        /// signed with the key.</summary>
        static Dictionary<string, string> Notification(string service, string payId, string key, out string path)
        {
            Dictionary<string, string> n = new Dictionary<string, string>();
            switch (service)
            {
                case "alipay":
                    path = "/order/alipay/notify.aspx";
                    // 50.00 is the rest after the buyer's ¥50 balance is taken from the ¥100
                    // order.
                    Fill(n, "notify_id", "N1", "trade_no", "T1", "out_trade_no", payId, "total_fee", "50.00", "trade_status", "TRADE_SUCCESS");
                    n["sign"] = Md5(Sorted(n) + key);
                    n["sign_type"] = "MD5";
                    break;
                case "tenpay":
                    path = "/order/tenpay/retunUrl.aspx";
                    Fill(n, "cmdno", "1", "pay_result", "0", "bargainor_id", "1200", "transaction_id", "T1", "sp_billno", payId, "total_fee", "5000", "fee_type", "1");
                    n["sign"] = Md5(Sorted(n) + "&key=" + key).ToUpper();
                    break;
                case "yeepay":
                    path = "/order/yeepay/callback.aspx";
                    Fill(n, "p1_MerId", "1000", "r0_Cmd", "Buy", "r1_Code", "1", "r2_TrxId", "T1", "r3_Amt", "50.00", "r4_Cur", "RMB",
                        "r5_Pid", "", "r6_Order", payId, "r7_Uid", "", "r8_MP", "", "r9_BType", "2");
                    // The hmac runs over the values in the order Fill added them. Empty values add
                    // nothing to the text.
                    n["hmac"] = Hmac(key, string.Concat(n.Values));
                    break;
                case "chinabank":
                    path = "/order/chinabank/Receive.aspx";
                    Fill(n, "v_oid", payId, "v_pstatus", "20", "v_amount", "50.00", "v_moneytype", "CNY");
                    n["v_md5str"] = Md5(string.Concat(n.Values) + key).ToUpper();
                    break;
                default:
                    path = "/order/mobile/notify.aspx";
                    Fill(n, "merchantId", "M100", "payNo", "P1", "requestId", "1", "returnCode", "000000", "message", "ok", "signType", "MD5",
                        "type", "DODIRECTPAYMENT", "version", "1.0.0", "amount", "5000", "orderId", payId, "payDate", "20260101101010", "status", "SUCCESS");
                    // Uppercase, as the mobile engine compares it.
                    n["hmac"] = Hmac(key, string.Concat(n.Values)).ToUpper();
                    break;
            }
            return n;
        }

        /// <summary>A ¥100 order (2 coupons of a coupon deal) of a buyer with ¥50 balance, to be paid
        /// through the service; returns its trade number (Pay_id).</summary>
        string NewOrder(string service, out int id)
        {
            DateTime now = DateTime.Now;
            int team = site.Deal("User_id", buyer.Id, "Title", "Pay deal", "Product", "Pay product", "Team_price", 50, "Market_price", 100, "Max_number", 1000,
                "State", "none", "End_time", now.AddDays(30));
            // Balance 50 against an order of 2 × 50 leaves 50 for the gateway.
            site.Sql("update [User] set Money=50 where Id=@p0", buyer.Id);
            id = site.Insert("insert into [Order] (User_id, Team_id, State, Quantity, Price, Origin, Service, Create_time)"
                + " values (@p0, @p1, 'unpay', 2, 50, 100, @p2, @p3)", buyer.Id, team, service, now);
            // The order id makes Pay_id unique. The time part uses hh, the 12-hour clock.
            string payId = team + "as" + buyer.Id + "as" + id + "as" + now.ToString("hhmmss");
            site.Sql("update [Order] set Pay_id=@p0 where Id=@p1", payId, id);
            return payId;
        }

        /// <summary>k=v&amp;k=v as sent (not escaped), in order.</summary>
        static NameValueCollection Pairs(string s)
        {
            NameValueCollection n = new NameValueCollection();
            // Splits at the first '=', so a value may itself contain '='. Nothing is unescaped. A
            // pair without '=', or an empty string, makes Substring throw.
            foreach (string pair in s.Split('&')) n.Add(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
            return n;
        }

        static void Fill(Dictionary<string, string> n, params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2) n[pairs[i]] = pairs[i + 1];
        }

        static string Sorted(IEnumerable<KeyValuePair<string, string>> p)
        {
            // Drops sign, sign_type and empty values, then orders keys ordinally, as the signed
            // text must be built.
            return string.Join("&", p.Where(x => x.Key != "sign" && x.Key != "sign_type" && x.Value != "")
                .OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value));
        }

        static string Sorted(NameValueCollection q)
        {
            return Sorted(q.AllKeys.Select(k => new KeyValuePair<string, string>(k, q[k])));
        }

        internal static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create()) return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }

        internal static string Hmac(string key, string s)
        {
            using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(key))) return Hex(h.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }

        static string Hex(byte[] b)
        {
            // Lowercase hex; callers uppercase it where a gateway expects that.
            return BitConverter.ToString(b).Replace("-", "").ToLower();
        }

        /// <summary>Sends the notification as the gateway would (a plain request, no session), in
        /// the query string or as a posted form.</summary>
        void Send(string path, Dictionary<string, string> n, bool get)
        {
            string[] fields = n.SelectMany(x => new[] { x.Key, x.Value }).ToArray();
            // A new Browser for each send carries no session or cookies, like a gateway's request.
            if (get) new Browser(site).Get(path + "?" + Browser.Query(fields));
            else new Browser(site).Post(path, fields);
        }
    }
}
