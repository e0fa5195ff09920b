<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Index_XiangmuDabian_Content" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>编辑咨询</h2>
<table class="coupons-table">
<tr><th>项目</th><td><a href="/team.aspx?id=<%= teamId %>" target="_blank"><%= teamTitle %></a></td></tr>
<tr><th>咨询人</th><td><%= HttpUtility.HtmlEncode(username) %></td></tr>
<tr><th>咨询内容</th><td><textarea name="comment" cols="80" rows="6"><%= HttpUtility.HtmlEncode(askContent) %></textarea><input type="hidden" name="hidden" value="<%= askId %>" /></td></tr>
</table>
<p><input type="submit" value="保存" /> <a href="/WebPage/Index-XiangmuDabian.aspx">返回列表</a></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
