<%@ Page Language="C#" Inherits="Maticsoft.Web.team.buy" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content">
<h2>提交订单</h2>
<table class="order-table">
  <tr><th>项目</th><th>数量</th><th>价格</th></tr>
  <tr><td><a href="/team.aspx?id=<%= teammodel.Id %>"><%= teammodel.Title %></a></td>
    <td><input type="text" name="quantity" value="1" size="4" />
      <% if (teammodel.Per_number > 0) { %>每人限购 <%= teammodel.Per_number %> 件<% } %>
      <% if (teammodel.Max_number > 0) { %>剩余 <%= teammodel.Max_number - teammodel.Now_number %> 件<% } %></td>
    <td><%= ASSystem.Currency %><%= GetMoney(teammodel.Team_price) %></td></tr>
</table>
<% if (isexpress) { %>
<h3>收货信息</h3>
<p>收货人 <input type="text" name="realname" value="<%= Server.HtmlEncode(usermodel.Realname ?? "") %>" /></p>
<p>手机号码 <input type="text" name="mobile" value="<%= Server.HtmlEncode(usermodel.Mobile ?? "") %>" /></p>
<p>收货地址 <input type="text" name="address" size="50" value="<%= Server.HtmlEncode(usermodel.Address ?? "") %>" /></p>
<p>邮政编码 <input type="text" name="zipcode" value="<%= Server.HtmlEncode(usermodel.Zipcode ?? "") %>" /></p>
<p>快递费 <%= ASSystem.Currency %><%= teammodel.Fare %><% if (teammodel.Farefree > 0) { %>，购买 <%= teammodel.Farefree %> 件及以上免运费<% } %></p>
<% } %>
<p>备注 <textarea name="remark" rows="3" cols="50"></textarea></p>
<p><input type="submit" id="btnBuy" runat="server" value="确认无误，购买" onserverclick="btnBuy_ServerClick" /></p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
