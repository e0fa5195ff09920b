<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.shopcart" %>
<div id="order-pay-dialog" class="order-pay-dialog-c"><h3>使用代金券</h3>
<p>本商品最多可用 <%= system["Currency"] %><%= team["Card"] %> 代金券：<%= team["Title"] %></p>
<form action="/UserControls/shopcart.aspx?detailid=<%= Utils.Helper.GetInt(Request["detailid"], 0) %>" method="post">
<input type="hidden" name="order_id" value="<%= Utils.Helper.GetInt(Request["order_id"], 0) %>" />
代金券号码 <input type="text" name="cardcode" /> <input type="submit" name="submit" value="确认使用" /></form></div>
