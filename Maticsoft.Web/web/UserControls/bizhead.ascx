<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.bizhead" %>
<div id="hdw">
  <div id="logo"><a href="/biz/index.aspx"><% if (headlogo != "") { %><img src="<%= headlogo %>" alt="" /><% } %>商户后台</a></div>
  <% if (partner["Id"] != null) { %>
  <div id="user"><span><%= partner["Title"] %> (<%= partner["Username"] %>)</span> <a href="/ajax/coupon.aspx?action=dialog" class="ajaxlink">验证<%= ASSystem.Couponname %></a> <a href="/biz/logout.aspx">退出</a></div>
  <ul id="nav"><%= menuhtml %></ul>
  <% } %>
  <!-- #include file="sysmsg.inc" -->
</div>
