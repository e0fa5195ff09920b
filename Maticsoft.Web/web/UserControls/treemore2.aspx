<%@ Page Language="C#" Inherits="Maticsoft.Web.UserControls.treemore2" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockask" Src="~/UserControls/blockask.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbulletin" Src="~/UserControls/blockbulletin.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockcomment" Src="~/UserControls/blockcomment.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockflv" Src="~/UserControls/blockflv.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvite" Src="~/UserControls/blockinvite.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockvote" Src="~/UserControls/blockvote.ascx" %>
<%@ Register TagPrefix="uc" TagName="uc_Location" Src="~/UserControls/uc_Location.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body class="treemore2">
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:uc_Location ID="uc_Location1" runat="server" Location="1" />
<div id="deals">
<% foreach (Maticsoft.Model.Team t in otherteams) { %>
  <div id="deal-<%= t.Id %>" class="deal">
    <h3><%= type(t) %>：<a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a></h3>
    <p>团购价 <b><%= ASSystem.Currency %><%= GetMoney(t.Team_price) %></b> 原价 <%= ASSystem.Currency %><%= GetMoney(t.Market_price) %>
       已有 <%= t.Now_number %> 人购买</p>
    <% if (isover(t)) { %><p>已于 <%= overtime %> 结束</p><% } else { %><p><a class="buy" href="/ajax/car.aspx?id=<%= t.Id %>">购买</a> 截止 <%= t.End_time %></p><% } %>
  </div>
<% } %>
</div>
<uc:blockflv ID="blockflv1" runat="server" />
<uc:blockshare ID="blockshare1" runat="server" />
<uc:blockcomment ID="blockcomment1" runat="server" />
<div id="sidebar">
  <uc:blockask ID="blockask1" runat="server" />
  <uc:blockbulletin ID="blockbulletin1" runat="server" />
  <uc:blockinvite ID="blockinvite1" runat="server" />
  <uc:blockvote ID="blockvote1" runat="server" />
  <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
  <uc:blockbusiness ID="blockbusiness1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
