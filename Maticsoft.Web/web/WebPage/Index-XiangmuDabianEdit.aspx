<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.Index_XiangmuDabianEdit" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>答复咨询</h2>
<table class="coupons-table">
<tr><th>项目</th><td><a href="/team.aspx?id=<%= all["team_id"] %>" target="_blank"><%= all["title"] %></a></td></tr>
<tr><th>咨询人</th><td><%= HttpUtility.HtmlEncode(all["username"]) %></td></tr>
<tr><th>咨询时间</th><td><%= all["create_time"] %></td></tr>
<tr><th>咨询内容</th><td><%= HttpUtility.HtmlEncode(all["content"]) %></td></tr>
<tr><th>答复</th><td><textarea name="comment" cols="80" rows="6"><%= HttpUtility.HtmlEncode(all["comment"]) %></textarea></td></tr>
</table>
<p><input type="submit" value="答复" /> <a href="/WebPage/Index-XiangmuDabian.aspx">返回列表</a></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
