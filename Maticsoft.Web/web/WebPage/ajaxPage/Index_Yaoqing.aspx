<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.Index_Yaoqing" %>
<%@ Import Namespace="System.Data" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<table width="96%" class="coupons-table">
<tr><th>被邀用户</th><th>Email</th><th>邀请时间</th><th>购买时间</th><th>状态</th><th>返利</th></tr>
<% foreach (DataRow r in rows) { %>
<tr><td><%= HttpUtility.HtmlEncode(r["Username"]) %></td><td><%= HttpUtility.HtmlEncode(r["Email"]) %></td><td><%= r["Create_time"] %></td>
<td><%= Convert.ToString(r["Pay"]) == "Y" ? r["Buy_time"] : "" %></td><td><%= GetPay(r["Pay"]) %></td><td><%= r["Credit"] %></td></tr>
<% } %>
</table>
<p><% for (int i = 1; i <= pageCount; i++) { %><% if (i == pageIndex) { %><span><%= i %></span><% } else { %><a href="Index_Yaoqing.aspx?Id=<%= id %>&amp;pageIndex=<%= i %>"><%= i %></a><% } %> <% } %></p>
</body>
</html>
