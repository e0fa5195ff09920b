<%@ Page Language="C#" Inherits="Maticsoft.Web.city" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="citylist">
  <h2>选择您所在的城市（共 <%= letterscount %> 个）</h2>
  <p><a href="/city.aspx?Id=0">全部城市</a></p>
  <dl>
  <% foreach (System.Data.DataRow letter in cityletters.Rows) { %>
    <dt><%= letter["letter"] %></dt>
    <dd><% foreach (Maticsoft.Model.Category c in GetCitysByLetter(letter["letter"].ToString())) { %><a href="/city.aspx?ename=<%= Server.UrlEncode(c.Ename) %>"><%= c.Name %></a> <% } %></dd>
  <% } %>
  </dl>
</div>
<uc:blockbusiness ID="blockbusiness1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
