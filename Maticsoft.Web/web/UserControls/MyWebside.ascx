<%@ Control Language="C#" Inherits="tuan.Web.UserControls.MyWebside" %>
<ul id="myaccount" style="<%= style %>">
  <li id="order" runat="server"><a href="/order/index.aspx">我的订单</a></li>
  <li id="coupon" runat="server"><a href="/coupon/index.aspx">我的优惠券</a></li>
  <li id="buy" runat="server"><a href="/buy/Send_list_comments.aspx">我的评论</a></li>
  <li id="credit" runat="server"><a href="/credit/index.aspx">账户余额</a></li>
  <li id="account" runat="server"><a href="/account/invite.aspx">邀请好友</a></li>
  <li id="settings" runat="server"><a href="/account/settings.aspx">账户设置</a></li>
</ul>
