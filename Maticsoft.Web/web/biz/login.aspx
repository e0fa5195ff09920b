<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.login" %>
<%@ Register TagPrefix="uc" TagName="bizhead" Src="~/UserControls/bizhead.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:bizhead ID="bizhead1" runat="server" />
<form id="form1" runat="server">
<h2>商户登录</h2>
<p>用户名 <input type="text" name="username" /></p>
<p>密码 <input type="password" name="password" /></p>
<p><input type="submit" id="loginsubmit" runat="server" value="登录" onserverclick="submit_ServerClick" /></p>
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
