<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.logout" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body><form id="form1" runat="server"></form></body>
</html>
