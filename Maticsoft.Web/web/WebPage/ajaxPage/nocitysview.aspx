<%@ Page Language="C#" Inherits="tuan.Web.WebPage.ajaxPage.logistic_nocitys" %>
<%@ Import Namespace="System.Data" %>
<div id="nocitys-dialog">
<h3>不配送区域(勾选即不配送)</h3>
<table class="coupons-table" pid="<%= pid %>">
<% foreach (DataRow r in table.Rows) { string cid = r["id"].ToString(); %>
<tr><td><label><input type="checkbox" value="<%= cid %>"<%= expressids.Contains("," + cid + ",") ? " checked" : "" %>
 onclick="jQuery.get('/ajax/manage.aspx?action=nocitysedit&amp;id=<%= expressid %>&amp;cityid=<%= cid %>&amp;act='+(this.checked?'no':'yes'));" />
<%= Server.HtmlEncode(r["name"].ToString()) %></label>
<% if (Convert.ToInt32(r["cid"]) > 0) { %><a href="/webpage/ajaxpage/nocitysview.aspx?expressid=<%= expressid %>&amp;pid=<%= cid %>">下级区域</a><% } %></td></tr>
<% } %>
</table>
</div>
