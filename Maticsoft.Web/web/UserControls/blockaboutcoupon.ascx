<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockaboutcoupon" %>
<div class="sbox"><h3>关于<%= couponname %></h3><p>消费时请向商家出示<%= couponname %>的编号和密码，可以打印，也可以用短信发送到手机。</p></div>
