<%@ Page Language="C#" Inherits="Maticsoft.Web.coupon.print" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<% if (couponmodel != null && couponmodel.Id != null) { %>
<div id="coupon-print">
<h2><%= sysmodel.sitename %> <%= sysmodel.Couponname %></h2>
<h3><%= teamodel.Title %></h3>
<p>编号：<span id="coupon-id"><%= couponmodel.Id %></span> 密码：<%= couponmodel.Secret %></p>
<p>有效期：<%= couponmodel.Start_time.HasValue ? couponmodel.Start_time.Value.ToString("yyyy-MM-dd") : "" %> 至 <%= couponmodel.Expire_time.ToString("yyyy-MM-dd") %></p>
<p>持券人：<%= usermodel.Username %> <%= usermodel.Mobile %></p>
<% if (parmodel != null) { %><p>商家：<%= parmodel.Title %> 地址：<%= parmodel.Address %> 电话：<%= parmodel.Phone %></p><% } %>
<p><%= teamodel.Notice %></p>
</div>
<% } else { %><p>对不起，没有此优惠券</p><% } %>
</form>
</body>
</html>
