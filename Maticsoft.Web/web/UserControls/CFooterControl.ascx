<%@ Control Language="C#" Inherits="UserControls_CFooterControl" %>
<div id="ftw">
  <ul>
    <li><a href="/help/tour.aspx">玩转<%= abbreviation %></a></li>
    <li><a href="/help/faqs.aspx">常见问题</a></li>
    <li><a href="/about/us.aspx">关于<%= abbreviation %></a></li>
    <li><a href="/feedback/seller.aspx">商务合作</a></li>
    <li><a href="/feedback/suggest.aspx">意见反馈</a></li>
    <li><a href="/help/api.aspx">开发API</a></li>
    <li><a href="/help/link.aspx">友情链接</a></li>
  </ul>
  <p><% foreach (Maticsoft.Model.Friendlink link in textlinks) { %><a href="<%= link.url %>" target="_blank"><%= link.Title %></a> <% } %></p>
  <p><% foreach (Maticsoft.Model.Friendlink link in piclinks) { %><a href="<%= link.url %>" target="_blank"><%= link.Title %></a> <% } %></p>
  <p>&copy; <%= DateTime.Now.Year %> <%= sitename %> <%= icp %></p>
  <%= statcode %>
</div>
