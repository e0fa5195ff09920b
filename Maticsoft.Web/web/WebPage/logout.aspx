<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.logout" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title></title></head>
<body><form id="form1" runat="server"></form></body>
</html>
