<%@ Control Language="C#" Inherits="UserControls_CHeaderControl" %>
<div id="hdw">
  <div id="logo"><a href="/index.aspx"><%= abbreviation %></a></div>
  <div id="guides">
    <span><%= cityname %></span> <a href="/city.aspx">切换城市</a>
    <% if (opensmssubscribe) { %> <a class="ajaxlink" href="/ajax/system.aspx?action=smssub">短信订阅</a><% } %>
    <% if (trsimple) { %> <a href="/ajax/system.aspx?action=locale"><%= Utils.CookieHelper.GetCookieValue("totw") == "zh_tw" ? "简体" : "繁体" %></a><% } %>
  </div>
  <ul id="nav">
    <li><a href="/index.aspx">今日团购</a></li>
    <li><a href="/team/current.aspx">更多团购</a></li>
    <li><a href="/team/index.aspx">往期团购</a></li>
    <% if (ASSystem.Navseconds == 1) { %><li><a href="/team/seconds.aspx">秒杀</a></li><% } %>
    <% if (ASSystem.Navgoods == 1) { %><li><a href="/team/goods.aspx">热销商品</a></li><% } %>
    <% if (ASSystem.Navpartner == 1) { %><li><a href="/partner/index.aspx">品牌商户</a></li><% } %>
    <li><a href="/help/tour.aspx">玩转<%= abbreviation %></a></li>
    <% if (invitecredit > 0) { %><li><a href="/account/invite.aspx">邀请有奖</a></li><% } %>
  </ul>
  <div id="user">
    <% if (UserName == string.Empty) { %>
    <a href="/account/login.aspx">登录</a> <a href="/account/signup.aspx">注册</a>
    <% } else { %>
    <span><%= UserName %></span> <a href="/order/index.aspx">我的订单</a> <a href="/coupon/index.aspx">我的<%= couponname %></a>
    <a href="/account/settings.aspx">账户设置</a> <a href="/account/logout.aspx">退出</a>
    <% } %>
  </div>
  <asp:Literal ID="Literal1" runat="server" />
  <!-- #include file="sysmsg.inc" -->
</div>
