<%@ Page Language="C#" Inherits="Maticsoft.Web.order.view" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<h2>订单详情</h2>
<p>订单号：<%= strOrderID %> 下单时间：<%= strOrderCTime %> 状态：<%= strState %></p>
<table class="data-table">
  <tr><th>项目名称</th><th>单价</th><th></th><th>数量</th><th></th><th>总价</th><th>状态</th></tr>
  <% if (strTeamID == "0") { detaillist = detailbll.Searchorderdetail(Convert.ToInt32(strOrderID)); %>
  <% foreach (Maticsoft.Model.orderdetail d in detaillist) { %><tr><td class="left"><a href="/team.aspx?id=<%= d.Teamid %>"><%= GetTeam(d.Teamid.ToString()) %></a></td><td><%= d.Teamprice %></td><td>x</td><td><%= d.Num %></td><td>=</td>
    <td class="total"><span class="money"><%= strCurrency %></span><%= d.Teamprice * d.Num - d._Credit %></td><td class="status"><%= strState %></td></tr><% } %>
  <% } else if (strTeamID != "") { %>
  <tr><td class="left"><a href="/team.aspx?id=<%= strTeamID %>"><%= strTeamTitle %></a></td><td><%= strPrice %></td><td>x</td><td><%= strQuantity %></td><td>=</td>
    <td class="total"><span class="money"><%= strCurrency %></span><%= strOrigin %></td><td class="status"><%= strState %></td></tr>
  <% } %>
  <asp:Literal ID="ltCard" runat="server" />
  <asp:Literal ID="ltExpress" runat="server" />
  <asp:Literal ID="ltState" runat="server" />
</table>
<asp:Literal ID="ltCoupon" runat="server" />
<asp:Literal ID="ltExpressInfo" runat="server" />
<asp:Literal ID="ltPickUp" runat="server" />
<% if (kuaino != "") { %><p>物流 <span id="wuliu"><%= wuliu %></span></p><script>X.get('/ajax/wuliu.aspx?id=<%= Server.UrlEncode(catename) %>&kuai=<%= Server.UrlEncode(kuaino) %>');</script><% } %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
