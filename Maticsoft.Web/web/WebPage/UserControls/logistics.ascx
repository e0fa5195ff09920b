<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.logistics" %>
<% string[] pages = { "Type_KuaidiGongsi.aspx", "logistic_citys.aspx", "fare_template.aspx", "logisticnocitys.aspx", "freightsetting.aspx" };
   string[] names = { "快递公司", "配送区域", "运费模板", "不配送区域", "运费设置" };
   int[] types = { 4, 2, 3, 3, 5 }; %>
<ul class="submenu">
<% for (int k = 0; k < pages.Length; k++) { %>
  <li<%= selected == types[k] ? " class=\"dangqian\"" : "" %>><a href="/WebPage/<%= pages[k] %>"><%= names[k] %></a></li>
<% } %>
</ul>
