<%@ Page Language="C#" Inherits="Maticsoft.Web.account.reset" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<p>重置密码的链接无效，请重新申请或 <a href="/account/login.aspx">登录</a>。</p>
</form>
</body>
</html>
