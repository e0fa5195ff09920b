<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.Ajax_Manager_Type" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
<h3><span id="order-pay-dialog-close" class="close" onclick="return X.boxClose();">关闭</span>管理权限 <%= user != null ? HttpUtility.HtmlEncode(user.Username) : "" %></h3>
<% if (user != null) { %>
<form method="post" action="/WebPage/ajaxPage/Ajax_Manager_Type.aspx?id=<%= user.Id %>">
<p><% for (int i = 0; i < auths.GetLength(0); i++) { %>
<label><input type="checkbox" name="auth_<%= auths[i, 0] %>" value="Y"<%= HasAuth(auths[i, 0]) ? " checked" : "" %> /><%= auths[i, 1] %></label>
<% } %></p>
<p><input type="submit" name="buttontype" value="确定" /></p>
</form>
<% } %>
</div>
