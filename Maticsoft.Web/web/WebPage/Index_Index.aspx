<%@ Page Language="C#" Inherits="WebPage_Index_Index" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>本周数据</h2>
<%
  string[] days = { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };
  string[] names = { "注册用户", "订单", "付款订单", "其中前日下单", "未付订单", "商品数量", "订单金额", "余额支付", "现金支付", "实收",
                     "支付宝", "支付宝单数", "易宝", "易宝单数", "财付通", "财付通单数", "网银", "网银单数", "手机支付", "手机支付单数", "余额单数" };
  string[][] rows = { UserDay, OrderDay, OrderDay_Pay, OrderDay_Pay_Today, OrderDay_UnPay, count, money, Yue, guanli, realPay,
                      alipay, zhifubao, yeepay, yibao, tenpay, caifutong, chinabank, wangyin, mobile, yidong, yue };
  string[] sums = { UserDaySum, OrderDaySum, OrderDay_PaySum, "", OrderDay_UnPaySum, countSum, moneySum, YueSum, guanliSum, realPaySum,
                    alipaySum, zhifubaoSum, yeepaySum, yibaoSum, tenpaySum, caifutongSum, chinabankSum, wangyinSum, mobileSum, yidongSum, yueSum };
%>
<table id="orders-list" class="coupons-table">
<tr><th></th><% for (int d = 0; d < 7; d++) { %><th <%= color[d] %>><%= days[d] %></th><% } %><th>合计</th></tr>
<% for (int r = 0; r < rows.Length; r++) { %>
<tr><th><%= names[r] %></th><% for (int d = 0; d < 7; d++) { %><td><%= rows[r][d] %></td><% } %><td><%= sums[r] %></td></tr>
<% } %>
</table>
<h2>总计</h2>
<p>项目 <%= strTotalTeam %> 个，用户 <%= strUserTotal %> 个，订单 <%= strOrderTotal %> 单，邮件订阅 <%= strEmailTotal %> 个</p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
