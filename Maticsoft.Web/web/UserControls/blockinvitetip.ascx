<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockinvitetip" %>
<div class="sbox"><h3>邀请返利</h3><p>好友通过您的邀请链接注册并首次购买后，您将获得 <%= ASSystem.Currency %><%= ASSystem.Invitecredit %> 返利，返利记入账户余额。</p></div>
