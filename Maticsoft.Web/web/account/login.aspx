<%@ Page Language="C#" Inherits="Maticsoft.Web.account.login" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<form id="form1" runat="server">
<h2>登录</h2>
<p>Email/用户名 <input type="text" name="email" /></p>
<p>密码 <input type="password" name="password" /></p>
<p><input type="submit" id="loginsubmit" runat="server" value="登录" onserverclick="btnLogin_Click" /></p>
<p>还没有账户？<a href="/account/signup.aspx">注册</a></p>
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
