<%@ Page Language="C#" Inherits="Maticsoft.Web.install" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>安装</title></head>
<body>
<form id="form1" runat="server">
<h1>安装</h1>
<p><%= installInfo %></p>
<p>数据库服务器 <input type="text" name="host" /></p>
<p>数据库用户名 <input type="text" name="user" /></p>
<p>数据库密码 <input type="password" name="pass" /></p>
<p>数据库名 <input type="text" name="name" /></p>
<% if (showbutton) { %><p><input type="submit" value="安装" /></p><% } %>
</form>
</body>
</html>
