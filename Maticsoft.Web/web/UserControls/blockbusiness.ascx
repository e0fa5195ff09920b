<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockbusiness" %>
<div class="sbox"><h3>商务合作</h3><p>希望在<%= sitename %>组织团购？<a href="/feedback/seller.aspx">提交团购信息</a></p></div>
