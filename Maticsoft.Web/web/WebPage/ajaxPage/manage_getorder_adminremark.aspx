<%@ Page Language="C#" Inherits="tuan.Web.WebPage.ajaxPage.manage_getorder_adminremark" %>
<%@ Import Namespace="System.Data" %>
<table class="coupons-table">
<% foreach (DataRow r in adminremark.Rows) { %>
<tr><td><%= r["time"] %></td><td><%= Server.HtmlEncode(r["adminname"].ToString()) %></td><td><%= Server.HtmlEncode(r["content"].ToString()) %></td></tr>
<% } %>
</table>
