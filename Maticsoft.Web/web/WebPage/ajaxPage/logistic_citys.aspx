<%@ Page Language="C#" Inherits="tuan.Web.WebPage.ajaxPage.logistic_citys" %>
<%@ Import Namespace="System.Data" %>
<table class="coupons-table" pid="<%= pid %>">
<tr><th>ID</th><th>名称</th><th>操作</th></tr>
<% foreach (DataRow r in table.Rows) { %>
<tr><td><%= r["id"] %></td><td><%= Server.HtmlEncode(r["name"].ToString()) %></td>
<td class="op"><% if (Convert.ToInt32(r["cid"]) > 0) { %><a href="/webpage/ajaxpage/logistic_citys.aspx?pid=<%= r["id"] %>">下级区域</a> <% } %><a href="/WebPage/logistic_citys.aspx?del=<%= r["id"] %>" ask="确定删除该区域及其下级区域吗？">删除</a></td></tr>
<% } %>
</table>
