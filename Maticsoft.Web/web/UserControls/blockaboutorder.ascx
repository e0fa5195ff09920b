<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockaboutorder" %>
<div class="sbox"><h3>关于订单</h3><p>付款成功后，<%= couponname %>会在团购成功时由系统自动发放，您可以在“我的<%= couponname %>”中查看、打印或用短信重新获取。未付款的订单可以删除。</p></div>
