<%@ Page Language="C#" Inherits="WebPage_SheZhi_Youjian" %>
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
<h2>邮件设置</h2>
<p>SMTP主机 <input type="text" id="mail_host" runat="server" /> 端口 <input type="text" id="mail_port" runat="server" />
  <label><input type="checkbox" name="mailssl" value="true" <%= mailssl ? "checked" : "" %> />SSL</label></p>
<p>用户名 <input type="text" id="mail_user" runat="server" /> 密码 <input type="text" id="mail_pass" runat="server" /></p>
<p>发件人 <input type="text" id="mail_form" runat="server" /> 回复地址 <input type="text" id="mail_reply" runat="server" /></p>
<p>发送间隔(秒) <input type="text" id="mail_interval" runat="server" /></p>
<p>订阅帮助电话 <input type="text" id="subscribe_helpphone" runat="server" /> 订阅帮助邮箱 <input type="text" id="subscribe_helpemail" runat="server" /></p>
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
