<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.Index_ShuJuHuiFu" %>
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
<h2>数据恢复</h2>
<table>
<tr><th></th><th>备份文件</th><th>大小</th><th>时间</th><th>操作</th></tr>
<% foreach (System.Data.DataRow r in files) { %>
<tr><td><input type="radio" name="filename" value="<%= Server.HtmlEncode(r["name"].ToString()) %>" /></td><td><%= Server.HtmlEncode(r["name"].ToString()) %></td><td><%= r["size"] %></td><td><%= r["time"] %></td>
<td><a href="index-shujuhuifu.aspx?del=<%= Server.UrlEncode(r["name"].ToString()) %>" onclick="return confirm('确定删除吗？');">删除</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="buttontype" value="恢复" onclick="return confirm('恢复将覆盖现有数据，确定吗？');" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
