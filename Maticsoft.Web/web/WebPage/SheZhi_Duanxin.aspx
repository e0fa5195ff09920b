<%@ Page Language="C#" Inherits="WebPage_SheZhi_Duanxin" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>短信设置</h2>
<p>短信账号 <input type="text" id="sms_user" runat="server" /> 密码 <input type="text" id="sms_pass" runat="server" /></p>
<p>发送间隔 <input type="text" id="sms_interval" runat="server" /></p>
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
