/*
 * Drives the merchant area of the running site through a Browser. Partners, deals, users and
 * coupons are inserted directly with SQL, and a merchant then logs in by posting the log-in form.
 * The tests check page text and the rows that result. Merchant must run before Coupon, because a
 * coupon copies its Partner_id from the Team row. Each test uses new names, so one merchant's
 * deals and coupons can be told apart from another's.
 */
using System;
using System.Web.Security;
using Xunit;

namespace Tests
{
    /// <summary>The merchant area on the running site: log-in, deals, profile, coupon verification.</summary>
    [Collection("Site")]
    public class MerchantTests
    {
        readonly SiteFixture site;
        public MerchantTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        /// <summary>A merchant (password "pw" + name, stored as the admin pages store it) with one deal; returns the deal id.</summary>
        int Merchant(string name)
        {
            // The stored password is the MD5 of the text plus a fixed suffix. It must match what
            // the log-in page hashes, or no log-in succeeds.
            site.Sql("insert into Partner (Username,Password,Title) values (@p0,@p1,@p2)", name,
                FormsAuthentication.HashPasswordForStoringInConfigFile("pw" + name + "PASSWORD_KEY_PLACEHOLDER", "md5"), "商户" + name);
            // The deal is tied to the merchant through Partner_id, ended yesterday and has one
            // buyer.
            return site.Deal("Title", "deal" + name, "Partner_id", site.Sql("select Id from Partner where Username=@p0", name), "Now_number", 1,
                "Begin_time", DateTime.Today.AddDays(-10), "End_time", DateTime.Today.AddDays(-1));
        }

        /// <summary>A coupon of the deal bought by a new user; returns its id (the secret is "S" + id).</summary>
        string Coupon(int team, string consume, DateTime expire)
        {
            // Math.Abs works on a long so that int.MinValue cannot overflow. The modulo keeps the
            // value below 10^12, and "D12" pads it, so 42 becomes 000000000042.
            string id = (Math.Abs((long)Guid.NewGuid().GetHashCode()) % 1000000000000L).ToString("D12");
            site.Sql("insert into [User] (Email,Username,Money) values (@p0,@p0,0)", "u" + id);
            // The insert-select copies Partner_id and the team id from the Team row. Consume_time
            // and Create_time both get two days ago, and @p6 finds the new user.
            site.Sql("insert into Coupon (Id,User_id,Partner_id,Team_id,Order_id,Secret,Consume,Expire_time,Consume_time,Create_time) select @p0,(select Id from [User] where Username=@p6),Partner_id,Id,0,@p1,@p2,@p3,@p4,@p4 from Team where Id=@p5",
                id, "S" + id, consume, expire, DateTime.Now.AddDays(-2), team, "u" + id);
            return id;
        }

        static string NewName() { return SiteFixture.NewName("m"); }

        Browser LogIn(string name, string password)
        {
            Browser b = new Browser(site);
            b.PostBack("/biz/login.aspx", "username", name, "password", password, "loginsubmit", "登录");
            return b;
        }

        [Fact]
        public void MerchantLogsInSeesOwnDealsAndEditsProfile()
        {
            string a = NewName(), b = NewName();
            Merchant(a);
            Merchant(b);

            // The right name with another merchant's password stays on the log-in page and shows
            // the wrong-password message.
            Browser wrong = LogIn(a, "pw" + b);
            Assert.Equal("/biz/login.aspx", wrong.Url);
            Assert.Contains("你输入的密码错误！", wrong.Body);

            Browser m = LogIn(a, "pw" + a);
            Assert.Equal("/biz/index.aspx", m.Url);
            Assert.Contains("deal" + a, m.Body);
            Assert.DoesNotContain("deal" + b, m.Body);

            // Saving the profile changes Title in the Partner table. The later log-in checks that
            // the password still works afterwards.
            m.PostBack("/biz/settings.aspx", "partnercreatetitle", "新名" + a, "partnercreatephone", "0571", "partnersubmit", "保存");
            Assert.Contains("修改信息成功！", m.Body);
            Assert.Equal("新名" + a, site.Sql("select Title from Partner where Username=@p0", a));
            Assert.Equal("/biz/index.aspx", LogIn(a, "pw" + a).Url);
        }

        [Fact]
        public void CouponVerificationConsumesOnlyOwnValidCoupons()
        {
            string a = NewName(), b = NewName();
            int teamA = Merchant(a), teamB = Merchant(b);
            string valid = Coupon(teamA, "N", DateTime.Today.AddDays(30)), used = Coupon(teamA, "Y", DateTime.Today.AddDays(30)),
                expired = Coupon(teamA, "N", DateTime.Today.AddDays(-1)), others = Coupon(teamB, "N", DateTime.Today.AddDays(30));
            Browser m = LogIn(a, "pw" + a);

            // The coupon list shows the merchant's own coupon but not the other merchant's.
            Assert.Contains(valid, m.Get("/biz/coupon.aspx"));
            Assert.DoesNotContain(others, m.Body);
            Assert.Contains("有效", m.Get("/ajax/coupon.aspx?action=query&id=" + valid));
            Assert.Contains("编号密码不正确", m.Get("/ajax/coupon.aspx?action=consume&id=" + valid + "&secret=x"));
            // The right id and secret from an ordinary site user are refused, so the coupon is
            // still unconsumed for the merchant's call.
            Assert.Contains("本次消费失败", site.User().Get("/ajax/coupon.aspx?action=consume&id=" + valid + "&secret=S" + valid));
            Assert.Contains("本次消费成功", m.Get("/ajax/coupon.aspx?action=consume&id=" + valid + "&secret=S" + valid));
            Assert.Equal("Y", site.Sql("select Consume from Coupon where Id=@p0", valid));
            // A consumed coupon, an expired one and another merchant's coupon are each refused
            // with a message of their own. The other merchant's coupon keeps Consume "N".
            Assert.Contains("已消费", m.Get("/ajax/coupon.aspx?action=consume&id=" + used + "&secret=S" + used));
            Assert.Contains("已过期", m.Get("/ajax/coupon.aspx?action=consume&id=" + expired + "&secret=S" + expired));
            Assert.Contains("无效", m.Get("/ajax/coupon.aspx?action=consume&id=" + others + "&secret=S" + others));
            Assert.Equal("N", site.Sql("select Consume from Coupon where Id=@p0", others));
        }
    }
}
