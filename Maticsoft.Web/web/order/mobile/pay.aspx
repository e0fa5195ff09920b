<%@ Page Language="C#" Inherits="Maticsoft.Web.order.mobile.pay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body><form id="form1" runat="server"><p class="error"><%= Server.HtmlEncode(message) %></p></form></body>
</html>
