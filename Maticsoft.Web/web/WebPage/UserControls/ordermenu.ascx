<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.ordermenu" %>
<% string[] names = { "所有订单", "付款订单", "未付订单", "取消订单", "退款订单", "未选快递", "未打印", "已发货", "未发货" }; %>
<ul class="submenu">
<% for (int k = 1; k <= names.Length; k++) {
     string href = k == 6 ? "DingDan_WeiFaHuo.aspx" : k == 7 ? "Dingdan_Weidayin.aspx" : "Dingdan_DangqiDingdan.aspx?key=" + k; %>
  <li<%= menu == k ? " class=\"dangqian\"" : "" %>><a href="/WebPage/<%= href %>"><%= names[k - 1] %></a></li>
<% } %>
</ul>
<h2><%= title %></h2>
