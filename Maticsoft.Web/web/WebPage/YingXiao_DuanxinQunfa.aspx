<%@ Page Language="C#" Inherits="WebPage_YingXiao_DuanxinQunfa" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="YingXiao" Src="~/WebPage/UserControls/YingXiao.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:YingXiao ID="YingXiao1" runat="server" />
<h2>短信群发</h2>
<p>手机号码(用英文逗号分隔)<br /><textarea name="phones" cols="60" rows="5"></textarea></p>
<p>短信内容<br /><textarea name="content" cols="60" rows="5"></textarea></p>
<p><input type="submit" value="发送" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
