<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_Youhui" %>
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
<h2>优惠券下载</h2>
<p>项目ID <input type="text" name="team_id" /></p>
<p>状态 <label><input type="checkbox" name="consume[]" value="N" checked="checked" />未使用</label> <label><input type="checkbox" name="consume[]" value="Y" checked="checked" />已使用</label></p>
<p><input type="submit" value="下载" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
