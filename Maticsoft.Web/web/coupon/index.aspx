<%@ Page Language="C#" Inherits="Maticsoft.Web.coupon.index" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="MyWebside" Src="~/UserControls/MyWebside.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockaboutcoupon" Src="~/UserControls/blockaboutcoupon.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<h2>我的<%= ASSystem.Couponname %></h2>
<ul class="filter"><asp:Literal ID="litlink" runat="server" /></ul>
<table class="coupons-table" id="coupons-list">
  <tr><th>项目名称</th><th>编号</th><th>密码</th><th>有效日期</th><th>操作</th></tr>
  <% foreach (Maticsoft.Model.Coupon c in couponlist) { %>
  <tr><td><a href="/team.aspx?id=<%= c.Team_id %>"><%= GetTeam(c.Team_id.ToString()) %></a></td><td><%= c.Id %></td><td><%= c.Secret %></td>
    <td><%= c.Expire_time.ToString("yyyy-MM-dd") %></td>
    <td><% if (c.Consume == "Y") { %>已使用<% } else { %><a href="print.aspx?couponid=<%= c.Id %>" target="_blank">打印</a> <a class="ajaxlink" href="/ajax/coupon.aspx?action=sms&amp;id=<%= c.Id %>">短信</a><% } %></td></tr>
  <% } %>
</table>
<%= strpage %>
<uc:blockaboutcoupon ID="blockaboutcoupon1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
