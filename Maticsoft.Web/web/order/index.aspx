<%@ Page Language="C#" Inherits="Maticsoft.Web.order.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockaboutorder" Src="~/UserControls/blockaboutorder.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<h2>我的订单</h2>
<ul class="filter">
  <li <%= GetStyle(pay, "") %>><a href="index.aspx">全部</a></li>
  <li <%= GetStyle(pay, "unpay") %>><a href="index.aspx?pay=unpay">未付款</a></li>
  <li <%= GetStyle(pay, "pay") %>><a href="index.aspx?pay=pay">已付款</a></li>
</ul>
<table class="coupons-table" id="orders-list">
  <tr><th>订单号</th><th>项目名称</th><th>数量</th><th>总价</th><th>状态</th><th>操作</th></tr>
  <% foreach (Maticsoft.Model.Order o in orderlist) { %>
  <tr><td><%= o.Id %></td><td><%= GetTeam(o.Team_id.ToString(), o.Id.ToString()) %></td><td><%= o.Quantity %></td>
    <td><%= ASSystem.Currency %><%= GetMoney(o.Origin) %></td><td><%= Utils.WebSiteHelper.GetPayText(o.State, o.Service ?? "") %></td>
    <td><a href="view.aspx?id=<%= o.Id %>">详情</a>
    <% if (o.State == "unpay") { %>
      <% if (!Gettuan(o.Id, o.Team_id, o.State)) { %><a href="<%= o.Team_id > 0 ? "check.aspx?id=" + o.Id : "/shopcart/confirmation.aspx?orderid=" + o.Id %>">付款</a><% } else { %>已结束<% } %>
      <a href="index.aspx?teamid=<%= o.Team_id %>&amp;orderid=<%= o.Id %>">删除</a>
    <% } else if (o.State == "pay" && comResult && !sumResult) { %><a href="/buy/Open_list_comments.aspx?Id=<%= o.Id %>">评论</a><% } %></td></tr>
  <% } %>
</table>
<%= strpage %>
<uc:blockaboutorder ID="blockaboutorder1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
