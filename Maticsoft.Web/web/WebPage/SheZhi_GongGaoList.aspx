<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.SheZhi_GongGaoList" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>广告位 <a href="SheZhi_GuangGao.aspx">新建广告位</a></h2>
<table>
<tr><th>ID</th><th>名称</th><th>位置</th><th>宽</th><th>高</th><th>开始</th><th>结束</th><th>状态</th><th>操作</th></tr>
<% foreach (Maticsoft.Model.Location l in locationlist) { %>
<tr><td><%= l.id %></td><td><%= l.locationname %></td><td><%= Get(l.location.ToString()) %></td><td><%= l.width %></td><td><%= l.height %></td>
<td><%= l.Begintime.ToString("yyyy-MM-dd") %></td><td><%= l.Endtime.ToString("yyyy-MM-dd") %></td><td><%= GetVis(l.visibility.ToString()) %></td>
<td><a href="SheZhi_GuangGao.aspx?id=<%= l.id %>">编辑</a> <a href="SheZhi_GongGaoList.aspx?deid=<%= l.id %>" onclick="return confirm('确定删除吗？');">删除</a></td></tr>
<% } %>
</table>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
