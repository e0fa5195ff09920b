<%@ Page Language="C#" Inherits="Maticsoft.Web.unsubscribe" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<h2>退订每日团购信息</h2>
<p>请点击每日团购邮件中的退订链接退订。<a href="/index.aspx">返回首页</a></p>
</form>
</body>
</html>
