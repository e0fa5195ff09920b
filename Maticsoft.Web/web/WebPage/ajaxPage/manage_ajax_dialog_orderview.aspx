<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.manage_ajax_dialog_orderview" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Web" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
<h3>订单详情</h3>
<% if (order == null) { %><p>订单不存在</p><% } else { %>
<table class="coupons-table">
<tr><th>订单编号</th><td><%= order.Id %></td></tr>
<tr><th>用户</th><td><% if (user != null) { %><%= HttpUtility.HtmlEncode(user.Email) %> / <%= HttpUtility.HtmlEncode(user.Username) %> <%= HttpUtility.HtmlEncode(user.Mobile) %><% } %></td></tr>
<tr><th>项目</th><td><% foreach (DataRow r in teams.Rows) { %><%= r["teamid"] %> <%= HttpUtility.HtmlEncode(r["product"].ToString()) %> <%= Maticsoft.BLL.Order.Getbulletin(r["result"].ToString()) %> (<%= r["num"] %>件)<br /><% } %></td></tr>
<tr><th>数量</th><td><%= order.Quantity %></td></tr>
<tr><th>总款</th><td><%= order.Origin %>（余额 <%= order.Credit %>，支付 <%= order.Money %>，代金券 <%= order.Card %>，运费 <%= order.Fare %>）</td></tr>
<tr><th>支付方式</th><td><%= HttpUtility.HtmlEncode(order.Service) %> <%= HttpUtility.HtmlEncode(order.Pay_id) %></td></tr>
<tr><th>状态</th><td><%= order.State %></td></tr>
<tr><th>下单时间</th><td><%= order.Create_time %></td></tr>
<% if (order.State == "pay") { %><tr><th>付款时间</th><td><%= order.Pay_time %></td></tr><% } %>
<% if (order.Express == "Y") { %>
<tr><th>收货人</th><td><%= HttpUtility.HtmlEncode(HttpUtility.UrlDecode(order.Realname)) %> <%= HttpUtility.HtmlEncode(order.Mobile) %> <%= HttpUtility.HtmlEncode(order.Zipcode) %> <%= HttpUtility.HtmlEncode(HttpUtility.UrlDecode(order.Address)) %></td></tr>
<tr><th>备注</th><td><%= HttpUtility.HtmlEncode(HttpUtility.UrlDecode(order.Remark)) %></td></tr>
</table>
<form method="post" action="/webpage/ajaxPage/manage_ajax_dialog_orderview.aspx?orderview=<%= order.Id %>">
快递公司 <select name="express_id"><option value="0"></option><% foreach (DataRow r in expresses.Rows) { %><option value="<%= r["id"] %>"<%= r["id"].ToString() == order.Express_id.ToString() ? " selected" : "" %>><%= HttpUtility.HtmlEncode(r["name"].ToString()) %></option><% } %></select>
快递单号 <input type="text" name="express_no" value="<%= HttpUtility.HtmlAttributeEncode(order.Express_no) %>" />
<input type="submit" value="保存" />
<a href="/AjaxPage/ajax_dialog_printtemplate.aspx?action=print&amp;oid=<%= order.Id %>" target="_blank">打印快递单</a>
</form>
<% } else { %>
</table>
<% } %>
<h4>管理员备注</h4>
<div id="adminremark"><%= adminremark %></div>
<form method="post" action="/ajax/manage.aspx?action=submitadminremark&amp;id=<%= order.Id %>">
<textarea name="content" rows="3" cols="50"></textarea> <input type="submit" value="添加备注" />
</form>
<% } %>
</div>
