<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockcredit" %>
<div class="sbox"><h3>账户余额</h3><p>您的账户余额：<%= ASSystem.Currency %><%= AsUser == null ? 0 : AsUser.Money %></p></div>
