/*
 * Drives the admin order pages with one buyer browser and one admin browser, and checks each step
 * both in the returned page and in the database through site.Sql. Each test places fresh orders
 * through Buy on deals made by Deal, so every assertion can key on its own order ids. Order
 * matters inside a test: an order is marked paid before the checks that refuse to delete paid
 * orders, and couriers, sender details and fare templates are stored before the waybill, print and
 * cart pages read them. Courier, province and other names come from SiteFixture.NewName with the
 * prefix "k".
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Admin back office on the running site: orders (cash, delete, detail, remarks), daily
    /// reports, shipping (courier, waybill number, printing) and couriers, fees and areas as the cart
    /// then charges them. Orders are placed through the site.</summary>
    [Collection("Site")]
    public class AdminOrderTests
    {
        readonly SiteFixture site;
        /// <summary>
        /// EnsureInstalled runs before every test, so each test can assume the site is already set
        /// up.
        /// </summary>
        public AdminOrderTests(SiteFixture site) { this.site = site; site.EnsureInstalled(); }

        static string NewName() { return SiteFixture.NewName("k"); }

        /// <summary>A running deal (delivery coupon or express, fare 8) of the given fare template.</summary>
        int Deal(string delivery, int freighttype = 0)
        {
            // Field and value pairs for site.Deal. freighttype holds a fare template id; the
            // default of 0 is what most tests use, and the cart test passes the id of the template
            // it creates.
            return site.Deal("Fare", 8, "Delivery", delivery, "freighttype", freighttype);
        }

        /// <summary>Buys the deal with delivery details; returns the order id.</summary>
        static int Buy(Browser b, int team, int quantity)
        {
            // Fixed delivery details. The mobile number is checked again on the printed waybill in
            // the shipping test.
            return b.Buy(team, quantity, "realname", "收货人", "mobile", "13911112222", "address", "某路1号", "zipcode", "310000");
        }

        /// <summary>
        /// Convert.ToString on the null from a missing row gives "". The delete checks compare
        /// against that value.
        /// </summary>
        string State(int order) { return Convert.ToString(site.Sql("select State from [Order] where Id=@p0", order)); }

        [Fact]
        public void ManagerMarksCashDeletesViewsAndRemarksOrders()
        {
            Browser buyer = site.User(), admin = site.User("{order}");
            int paid = Buy(buyer, Deal("coupon"), 2), unpaid = Buy(buyer, Deal("express"), 1);

            // Opening this page with an id moves an unpaid order to "pay". The second visit with
            // the same id must be refused, because the order is no longer unpaid.
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?id=" + paid);
            Assert.Contains("订单ID" + paid + "更改为已付款成功", admin.Body);
            Assert.Equal("pay", State(paid));
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?id=" + paid);
            Assert.Contains("只有未付款的订单才能改为现金付款", admin.Body);
            int cash = Buy(buyer, Deal("coupon"), 1);
            admin.Get("/WebPage/Dingdan_WeifuDingdan.aspx?id=" + cash);
            // A repeated cash request on the same order. The Flow count below must stay at 1, so
            // the repeat writes no second cash flow.
            admin.Get("/WebPage/Dingdan_WeifuDingdan.aspx?id=" + cash);
            Assert.Equal("pay", State(cash));
            Assert.Equal(1, Convert.ToInt32(site.Sql("select count(*) from Flow where Detail_id=@p0 and Action='cash'", cash.ToString())));
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?delete=" + paid);
            Assert.Contains("已付款的订单不能删除", admin.Body);
            // Search by id (selecttype=3) must list the delete link before the delete itself is
            // tried.
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?key=3&selecttype=3&searchcontent=" + unpaid);
            Assert.Contains("Dingdan_DangqiDingdan.aspx?delete=" + unpaid, admin.Body);
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?delete=" + unpaid);
            Assert.Contains("订单ID" + unpaid + "删除成功", admin.Body);
            // "" here means the row is gone (see State).
            Assert.Equal("", State(unpaid));

            admin.Get("/ajax/manage.aspx?action=orderview&orderview=" + paid);
            // The dialog comes back as JSON with its HTML escaped inside, so the body is unescaped
            // before markup is matched.
            Assert.Contains("\"type\":\"dialog\"", admin.Body);
            Assert.Contains("订单编号</th><td>" + paid, Regex.Unescape(admin.Body));
            // The angle brackets in the remark must come back HTML-encoded, as the next assertion
            // checks.
            admin.Post("/ajax/manage.aspx?action=submitadminremark&id=" + paid, "content", "来电<改期>");
            admin.Get("/ajax/manage.aspx?action=adminremark&id=" + paid);
            Assert.Contains("来电&lt;改期&gt;", Regex.Unescape(admin.Body));
            Assert.Contains("\"id\":\"adminremark\"", admin.Body);
            // A fresh Browser with no login must not see the remark text.
            Assert.DoesNotContain("改期", new Browser(site).Get("/WebPage/ajaxPage/manage_getorder_adminremark.aspx?id=" + paid));
        }

        [Fact]
        public void DailyReportsListTheDaysOrdersAndDeleteOnlyUnpaidOnes()
        {
            Browser buyer = site.User(), admin = site.User("{order}");
            int team = Deal("coupon");
            int paid = Buy(buyer, team, 1), unpaid = Buy(buyer, team, 3);
            // Marking one order paid before the reports lets the paid and unpaid lists be told
            // apart.
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?id=" + paid);
            string today = DateTime.Now.ToString("yyyy-MM-dd");

            admin.Get("/WebPage/Dingdan_Pay.aspx?time=" + today + "&state=pay");
            Assert.Contains(today + " 已付款订单", admin.Body);
            // The closing quote after the id stops order 12 from matching the link of order 123.
            Assert.Contains("Dingdan_Unpay.aspx?delete=" + paid + "'", admin.Body);
            Assert.DoesNotContain("Dingdan_Unpay.aspx?delete=" + unpaid + "'", admin.Body);
            admin.Get("/WebPage/Dingdan_Unpay.aspx?time=" + today + "&state=unpay");
            Assert.Contains("Dingdan_Unpay.aspx?delete=" + unpaid + "'", admin.Body);

            admin.Get("/WebPage/Dingdan_Pay.aspx?del=" + paid);
            Assert.Contains("已付款的订单不能删除", admin.Body);
            admin.Get("/WebPage/Dingdan_Pay.aspx?del=" + unpaid);
            Assert.Contains("订单ID" + unpaid + "删除成功", admin.Body);
            Assert.Equal("pay", State(paid));
            Assert.Equal("", State(unpaid));
        }

        [Fact]
        public void ExpressOrderGetsCourierAndWaybillNumberAndPrints()
        {
            string courier = NewName();
            // The courier goes straight into Category with zone 'express', and its id is read back
            // by its unique name.
            site.Sql("insert into Category(Zone,Czone,Name,Ename,Letter,Sort_order,Display) values('express','',@p0,@p0,'K',0,'Y')", courier);
            int express = Convert.ToInt32(site.Sql("select Id from Category where Name=@p0", courier));
            Browser buyer = site.User(), admin = site.User("{order}{admin}");
            int order = Buy(buyer, Deal("express"), 2);
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?id=" + order);

            admin.Get("/WebPage/DingDan_WeiFaHuo.aspx?selecttype=3&searchcontent=" + order);
            Assert.Contains("order_express_id_" + order + "'", admin.Body);
            admin.Get("/ajax/manage.aspx?action=updateorder&orderid=" + order + "&expressid=" + express);
            Assert.Contains("保存成功", admin.Body);
            // Order id 0 matches no order, so the save must fail.
            admin.Get("/ajax/manage.aspx?action=updateorder&orderid=0&expressid=" + express);
            Assert.Contains("保存失败", admin.Body);
            admin.Get("/WebPage/Dingdan_Weidayin.aspx?selecttype=3&searchcontent=" + order);
            Assert.Contains("快递<br>" + courier, admin.Body);

            // Stores courier and waybill number "WB"+order through the order dialog form.
            admin.Post("/webpage/ajaxPage/manage_ajax_dialog_orderview.aspx?orderview=" + order, "express_id", express.ToString(), "express_no", "WB" + order);
            Assert.Contains("订单ID" + order + "快递信息保存成功", admin.Body);
            admin.Get("/WebPage/Dingdan_DangqiDingdan.aspx?key=8&selecttype=3&searchcontent=" + order);
            Assert.Contains("WB" + order, admin.Body);

            admin.PostBack("/WebPage/SheZhi_Send.aspx", "sendname", "发货人" + courier, "mobile", "0571", "address", "", "zipcode", "",
                "remark", "", "danwei", "", "tuosu", "", "kefu", "", "commit", "保存");
            // The sender details are checked in config/data.config, the file the save writes to.
            Assert.Contains("<sendname>发货人" + courier + "</sendname>", File.ReadAllText(Path.Combine(site.SiteRoot, "config", "data.config")));
            admin.Get("/AjaxPage/ajax_dialog_printtemplate.aspx?action=print&oid=" + order);
            Assert.Contains("\"express_no\":\"WB" + order + "\"", admin.Body);
            // The buyer's mobile from Buy appears in the print data followed by a space.
            Assert.Contains("\"textBlock7\":\"13911112222 \"", admin.Body);
            // Takes the where= value from the print-all link on the not-yet-printed list and
            // passes it back unchanged. The pattern has "&amp;" because the link is read from
            // markup.
            string all = Regex.Match(admin.Get("/WebPage/Dingdan_Weidayin.aspx?selecttype=3&searchcontent=" + order), "printtemplate.aspx\\?action=print&amp;where=([^\"]+)").Groups[1].Value;
            Assert.Contains("\"express_no\":\"WB" + order + "\"", admin.Get("/AjaxPage/ajax_dialog_printtemplate.aspx?action=print&where=" + all));
            Browser visitor = new Browser(site);
            visitor.Get("/AjaxPage/ajax_dialog_printtemplate.aspx?action=print&oid=" + order);
            // Without a login, the print data must not contain the waybill number.
            Assert.DoesNotContain("WB" + order, visitor.Body);
        }

        [Fact]
        public void CartChargesTheFareOfTheTemplateAreaOrTheCourier()
        {
            Browser admin = site.User("{admin}{logistics}");
            string courier = NewName(), province = NewName(), other = NewName();
            site.Sql("insert into Category(Zone,Czone,Name,Ename,Letter,Sort_order,Display) values('express','',@p0,@p0,'K',0,'Y')", courier);
            int express = Convert.ToInt32(site.Sql("select Id from Category where Name=@p0", courier));
            // Courier fares of 12 and 3. On success the browser lands on the courier list.
            admin.Post("/ajax/manage.aspx?action=freightedit&id=" + express, "oneprice", "12", "twoprice", "3");
            Assert.Equal("/WebPage/Type_KuaidiGongsi.aspx", admin.Url);
            admin.PostBack("/WebPage/logistic_citys.aspx", "pid", "0", "name", province);
            admin.PostBack("/WebPage/logistic_citys.aspx", "pid", "0", "name", other);
            Assert.Contains(province, admin.Body);
            // A template priced only for province: 5 for the first 2 units, then 1 more. Any other
            // province falls back to the courier's own fares.
            admin.Post("/ajax/fare_template.aspx?action=addsave", "name", courier,
                "value", "[{\"city\":\"" + province + "\",\"onefare\":\"5\",\"number\":\"2\",\"fareadd\":\"1\"}]");
            // max(id) picks the newest row if several templates share this name.
            int template = Convert.ToInt32(site.Sql("select max(id) from faretemplate where name=@p0", courier));
            int team = Deal("express", template);

            // Each call uses a new buyer who adds 3 units, checks out, and takes the order id from
            // after the '=' in the checkout URL. It then submits the delivery form for province p
            // and returns the Fare stored on that order.
            Func<string, decimal> fare = p =>
            {
                Browser buyer = site.User();
                buyer.Get("/ajax/car.aspx?id=" + team);
                buyer.Get("/ajax/car.aspx?proid=" + team + "&num=3");
                buyer.PostBack("/shopcart/show.aspx", "buy2", "确认无误，去结算");
                string order = buyer.Url.Substring(buyer.Url.IndexOf('=') + 1);
                buyer.PostBack(buyer.Url, "realname", "张三", "mobile", "13900001111", "address", "路1号", "zipcode", "310000",
                    "province", p, "express", express.ToString(), "btnadd", "确认订单，付款");
                return Convert.ToDecimal(site.Sql("select Fare from [Order] where Id=@p0", int.Parse(order)));
            };
            // 6 fits 5 for the first two units plus 1 for the third. 18 fits 12 plus 3 for each of
            // the two further units.
            Assert.Equal(6m, fare(province));
            Assert.Equal(18m, fare(other));

            admin.Get("/WebPage/fare_template.aspx");
            // Finds the repeater row (ctlNN) whose key cell shows the template id, so that row's
            // delete button can be posted.
            string row = Regex.Match(admin.Body, "<span id=\"repeater_datalist_(ctl\\d+)_key[_0-9]*\">" + template + "</span>").Groups[1].Value;
            admin.PostBack("/WebPage/fare_template.aspx", "repeater_datalist$" + row + "$delete", "删除");
            // The delete must be refused while the deal made above still uses the template.
            Assert.Contains("有项目正在使用此运费模板，不能删除", admin.Body);
        }
    }
}
