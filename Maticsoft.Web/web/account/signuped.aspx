<%@ Page Language="C#" Inherits="tuanWeb.FBasePage" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="signuped">
  <h2>请验证您的Email</h2>
  <p>验证邮件已发往 <%= Server.HtmlEncode(Convert.ToString(Session["useremail"])) %>，请打开邮件中的链接激活账户，然后 <a href="/account/login.aspx">登录</a>。</p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
