<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockcredittip" %>
<div class="sbox"><h3>什么是账户余额？</h3><p>账户余额是您在<%= ASSystem.abbreviation %>购买时可直接用于支付的金额，来自充值、邀请返利和退款。</p></div>
