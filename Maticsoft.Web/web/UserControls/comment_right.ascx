<%@ Control Language="C#" Inherits="tuan.Web.UserControls.comment_right" %>
<div class="sbox" id="comment-right"><h3>买家点评</h3>
<ul>
  <li><a href="/buy/list_comments.aspx">全部点评</a></li>
  <li><a href="/buy/Open_list_comments.aspx">我要点评</a></li>
  <li><a href="/buy/Send_list_comments.aspx">我的点评</a></li>
</ul></div>
