<%@ Page Language="C#" Inherits="Maticsoft.Web.account.signup" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<form id="form1" runat="server">
<h2>注册</h2>
<p>Email <input type="text" name="email" /></p>
<p>用户名 <input type="text" name="username" /></p>
<p>密码 <input type="password" name="password" /></p>
<p>确认密码 <input type="password" name="passwordconfirm" /></p>
<p>手机号码 <input type="text" name="mobile" /></p>
<p>所在城市 <select id="city" runat="server"></select></p>
<p><label><input type="checkbox" name="subscribe" value="1" checked="checked" /> 订阅每日最新团购信息</label></p>
<p><input type="submit" id="loginsubmit" runat="server" value="注册" onserverclick="btnRist_Click" /></p>
<p>已有账户？<a href="/account/login.aspx">登录</a></p>
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
