<%@ Control Language="C#" Inherits="tuan.Web.WebPage.UserControls.dingdansearch" %>
<% string[] types = { "用户名", "Email", "订单号", "项目ID", "支付号", "快递单号", "手机号" }; %>
<div class="search">
  <select name="date">
    <option value="1"<%= request_date == 1 ? " selected" : "" %>>下单时间</option>
    <option value="2"<%= request_date == 2 ? " selected" : "" %>>付款时间</option>
  </select>
  <input type="text" name="firstTime" value="<%= request_firstTime %>" onfocus="WdatePicker()" /> -
  <input type="text" name="endTime" value="<%= request_endTime %>" onfocus="WdatePicker()" />
  <select name="time"><option value="-1"></option>
  <% for (int h = 0; h < 24; h++) { %><option value="<%= h %>"<%= request_time == h ? " selected" : "" %>><%= h %>点</option><% } %>
  </select>
  <select name="selecttype">
  <% for (int k = 1; k <= types.Length; k++) { %><option value="<%= k %>"<%= request_selecttype == k ? " selected" : "" %>><%= types[k - 1] %></option><% } %>
  </select>
  <input type="text" name="searchcontent" value="<%= Server.HtmlEncode(request_content) %>" />
  <% if (SearchExpress) { %>快递公司 <select name="express"><%= Express %></select><% } %>
  <input type="submit" value="筛选" />
</div>
