<%@ Page Language="C#" Inherits="Maticsoft.Web.partner.partner" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockbusiness" Src="~/UserControls/blockbusiness.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="partner">
  <h2><%= strTitile %></h2>
  <ul class="slider"><% if (strImg != "") { %><li><img src="<%= strImg %>" alt="" /></li><% } %><asp:Literal ID="ltImg" runat="server" /></ul>
  <p class="slider-index"><% if (strImg != "") { %><a ref="1">1</a><% } %><asp:Literal ID="ltIndex" runat="server" /></p>
  <p>电话：<%= strPhone %></p>
  <p>地址：<%= strAdress %></p>
  <p>网址：<a href="<%= strHomePage %>" target="_blank"><%= strHomePage %></a></p>
  <div class="other"><%= strOther %></div>
  <p>共 <%= strTeamCount %> 期团购，<%= strJoinNumber %> 人参加，共节省 <%= strCurrency %><%= strSaveNumber %></p>
  <ul class="deals-list">
  <% if (ds_pro != null && ds_pro.Tables.Count > 0) { foreach (System.Data.DataRow dr in ds_pro.Tables[0].Rows) { %>
    <li><a href="/team.aspx?id=<%= dr["Id"] %>"><%= dr["Title"] %></a>
      <%= strCurrency %><%= GetMoney(dr["Team_price"]) %>（原价 <%= strCurrency %><%= GetMoney(dr["Market_price"]) %>），<%= dr["Now_number"] %> 人购买，<%= Convert.ToDateTime(dr["Begin_time"]).ToString("yyyy-MM-dd") %></li>
  <% } } %>
  </ul>
  <webdiyer:AspNetPager ID="pager" runat="server" PageSize="4" OnPageChanged="pager_PageChanged" />
</div>
<uc:blockbusiness ID="blockbusiness1" runat="server" />
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
