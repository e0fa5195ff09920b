<%@ Page Language="C#" Inherits="Maticsoft.Web.shopcart.show" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<h2>我的购物车</h2>
<table class="order-table" id="cart">
  <tr><th>商品</th><th>单价</th><th>数量</th><th>操作</th></tr>
  <% foreach (Maticsoft.Model.Car c in carlist) { Maticsoft.Model.Team t = teambll.GetModel(Convert.ToInt32(c.Qid)); if (t == null) continue; %>
  <tr><td><a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a></td><td><%= ASSystem.Currency %><%= GetMoney(t.Team_price) %></td>
    <td><input type="text" size="4" value="<%= c.Quantity %>" onchange="jQuery.get('/ajax/car.aspx?proid=<%= t.Id %>&num=' + this.value, function () { location.reload(); })" /></td>
    <td><a href="/ajax/car.aspx?delid=<%= t.Id %>">删除</a></td></tr>
  <% } %>
</table>
<p>运费 <%= ASSystem.Currency %><%= GetMoney(GetFarfee()) %><% if (farfee > 0) { %>（满 <%= farfee %> 件免运费）<% } %></p>
<p><input type="submit" name="buy2" value="确认无误，去结算" /></p>
<h3>今日热销</h3>
<ul class="deals-list">
  <% foreach (Maticsoft.Model.Team t in teamlist) { %><li><a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= ASSystem.Currency %><%= GetMoney(t.Team_price) %> <a href="/ajax/car.aspx?id=<%= t.Id %>">加入购物车</a></li><% } %>
</ul>
<%= strpage %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
