<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_User" %>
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
<h2>用户下载</h2>
<p>城市 <asp:Literal ID="Literal1" runat="server" /></p>
<p>购买 <label><input type="checkbox" name="newbie" value="Y" checked="checked" />购买过</label> <label><input type="checkbox" name="newbie" value="N" checked="checked" />未购买</label></p>
<p>性别 <label><input type="checkbox" name="gender" value="M" checked="checked" />男</label> <label><input type="checkbox" name="gender" value="F" checked="checked" />女</label></p>
<p><input type="submit" value="下载" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
