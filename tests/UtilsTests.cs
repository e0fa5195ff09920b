/*
 * Tests the Utils helpers with xUnit. The parser, DataRowObject and sorting checks call the
 * helpers directly. The cart and cookie tests use NewRequest to install a fresh HttpContext, let
 * the helpers write cookies into its response, then open a second context that sends one of those
 * cookies back, as a browser would between requests. The GetHtml test serves one fixed page from a
 * local HttpListener on a background thread and fetches it three times.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules of Utils the pages rest on: parsing request values, reading data rows, the cookie
    /// cart and cookies, the shipping fees, fetching a page.
    /// </summary>
    public class UtilsTests
    {
        /// <summary>
        /// Surrounding spaces are accepted. A decimal string or null falls back to the default.
        /// </summary>
        [Theory]
        [InlineData(" 7 ", 7)]
        [InlineData("12.5", -1)]
        [InlineData(null, -1)]
        public void GetIntParsesRequestValuesElseDefault(string value, int expected)
        {
            Assert.Equal(expected, Helper.GetInt(value, -1));
        }

        [Fact]
        public void RequestValueParsersFallBackToDefault()
        {
            Assert.Equal(12.5m, Helper.GetDecimal("12.5", 0));
            Assert.Equal(0m, Helper.GetDecimal("x", 0));
            Assert.Equal(new DateTime(2026, 3, 1), Helper.GetDateTime("2026-03-01", DateTime.MinValue));
            Assert.Equal(DateTime.MinValue, Helper.GetDateTime("not a date", DateTime.MinValue));
            // "on" reads as true and "0" as false. An unrecognised word such as "maybe" leaves the
            // default, here true.
            Assert.True(Helper.GetBool("on", false));
            Assert.False(Helper.GetBool("0", true));
            Assert.True(Helper.GetBool("maybe", true));
            // An empty string counts as missing, so the default comes back.
            Assert.Equal("直接输入网址", Helper.GetString("", "直接输入网址"));
            Assert.Equal("x", Helper.GetString("x", "d"));
        }

        [Fact]
        public void DataRowObjectConvertsColumnsAndNulls()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("num", typeof(decimal));
            dt.Columns.Add("price", typeof(decimal));
            dt.Columns.Add("time", typeof(DateTime));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("none", typeof(int));
            // The num column holds a fractional value and the none column holds DBNull, so the
            // conversions below cover both cases.
            dt.Rows.Add(70.9m, 19.99m, new DateTime(2026, 1, 2), "coupon", DBNull.Value);
            DataRowObject row = new DataRowObject(dt.Rows[0]);

            // 70.9 becomes 70, so ToInt truncates rather than rounds.
            Assert.Equal(70, row.ToInt("num"));
            Assert.Equal(19.99m, row.ToDecimal("price"));
            Assert.Equal(new DateTime(2026, 1, 2), row.ToDateTime("time"));
            Assert.Equal("coupon", row["name"]);
            // For a DBNull column the indexer yields an empty string, ToInt yields 0 and
            // ToDateTime yields DateTime.MinValue.
            Assert.Equal("", row["none"]);
            Assert.Equal(0, row.ToInt("none"));
            Assert.Equal(DateTime.MinValue, new DataRowObject(dt.Rows[0]).ToDateTime("none"));
            // An unknown column name throws instead of returning a default.
            Assert.Throws<ArgumentException>(() => row["missing"]);
        }

        [Fact]
        public void CookieCarKeepsItemsAcrossRequests()
        {
            NewRequest(null);
            CookieCar.AddProductToCar("5", "1", "", 20m, "/a.jpg", "0", "3", "10");
            CookieCar.AddProductToCar("5", "2", "", 20m, "/a.jpg", "0", "3", "10");
            CookieCar.AddProductToCar("8", "1", "", 9.9m, "/b.jpg", "0", "2", "6");

            // The second request carries only the car cookie written by the first, so GetCarData
            // must rebuild the cart from that cookie.
            NewRequest(HttpContext.Current.Response.Cookies["car"]);
            List<Maticsoft.Model.Car> car = CookieCar.GetCarData();
            Assert.Equal(2, car.Count);
            Assert.Equal("5", car[0].Qid);
            Assert.Equal(3, car[0].Quantity);
            Assert.Equal("10", car[0].Fee);
            // The second comma-separated field is the quantity given when adding. An unknown id
            // gives an empty string.
            Assert.Equal("1", CookieCar.GetProductInfo("8").Split(',')[1]);
            Assert.Equal("", CookieCar.GetProductInfo("9"));
            // "6.00" matches the item added with fee "6", so fees compare as numbers. The result
            // is that item's seventh argument "2", not its id "8".
            Assert.Equal("2", CookieCar.GetProid("6.00"));

            // These changes are read back in the same request, without a new round trip.
            CookieCar.UpdateQuantity("8", 4, "", 9.9m, "/b.jpg", "0", "2", "6");
            CookieCar.DeleteProduct("5");
            car = CookieCar.GetCarData();
            Assert.Single(car);
            Assert.Equal(4, car[0].Quantity);

            CookieCar.ClearCar();
            Assert.Empty(CookieCar.GetCarData());
        }

        [Fact]
        public void CookieValuesKeepChineseText()
        {
            NewRequest(null);
            // Chinese text must survive the write to the cookie and the read back.
            CookieHelper.SetCookie("fromdomain", "直接输入网址");
            NewRequest(HttpContext.Current.Response.Cookies["fromdomain"]);
            Assert.Equal("直接输入网址", CookieHelper.GetCookieValue("fromdomain"));
            CookieHelper.ClearCookie("fromdomain");
            Assert.Equal("", CookieHelper.GetCookieValue("fromdomain"));
            // Clearing expires the response cookie in the past, so the browser drops it.
            Assert.True(HttpContext.Current.Response.Cookies["fromdomain"].Expires < DateTime.Now);
        }

        [Fact]
        public void ShippingFeesSortHighestFirst()
        {
            // The result is in descending order, 12 then 6 then 0.
            Assert.Equal(new decimal[] { 12, 6, 0 }, Utility.sort(new decimal[] { 6, 0, 12 }));
            // Leading zeros still count as a number. Letters or an empty string do not.
            Assert.True(Utility.IsNum("0123"));
            Assert.False(Utility.IsNum("12a"));
            Assert.False(Utility.IsNum(""));
        }

        /// <summary>
        /// Starts a new request whose browser sends back the given cookie.
        /// </summary>
        static void NewRequest(HttpCookie cookie)
        {
            HttpRequest request = new HttpRequest("", "http://localhost/", "");
            if (cookie != null)
            {
                // Only name and value are copied, because a browser sends back nothing else.
                request.Cookies.Add(new HttpCookie(cookie.Name, cookie.Value));
            }
            // Replacing HttpContext.Current makes the static helpers see this request. The
            // StringWriter takes any response output.
            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
        }

        [Fact]
        public void GetHtmlPointsRelativeLinksAtThePageAndReleasesEachConnection()
        {
            string prefix = "http://127.0.0.1:" + LocalHttpServer.FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // The background thread does not keep the test process alive. The loop answers each
            // request until Stop makes GetContext throw.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        // The page mixes a relative path, a root-relative path, an unquoted
                        // relative path and an absolute URL.
                        byte[] page = Encoding.UTF8.GetBytes("<img src=\"a.png\"><a href='/b.html'>b</a><a href=c/d.html>c</a><a href=\"https://example.com/x\">x</a>");
                        c.Response.ContentLength64 = page.Length;
                        c.Response.OutputStream.Write(page, 0, page.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // listener stopped
                }
            }) { IsBackground = true }.Start();
            try
            {
                // three fetches from one host: a response left open would hold one of its two connections
                for (int i = 0; i < 3; i++)
                {
                    // Running on a task with a ten-second wait turns a stuck fetch into a failure
                    // instead of a hang.
                    Task<string> html = Task.Run(() => WebSiteHelper.GetHtml(prefix + "dir/page.html", "utf-8"));
                    Assert.True(html.Wait(10000));
                    // Relative links resolve against /dir/, root-relative ones against the host,
                    // and absolute URLs stay unchanged.
                    Assert.Equal("<img src=\"" + prefix + "dir/a.png\"><a href='" + prefix + "b.html'>b</a><a href=" + prefix + "dir/c/d.html>c</a><a href=\"https://example.com/x\">x</a>", html.Result);
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
