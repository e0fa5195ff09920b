<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockinvite" %>
<% if (visible_Invite) { %>
<div class="sbox"><h3>邀请有奖</h3><p>每邀请一位好友首次购买，您将获 <%= ASSystem.Invitecredit %> 元返利 <a href="/account/invite.aspx">点击获取您的专用邀请链接</a></p></div>
<% } %>
<% if (visible_Invite_Top) { %>
<div class="sbox"><h3>邀请排行</h3><%= value %></div>
<% } %>
