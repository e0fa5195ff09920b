<%@ Control Language="C#" Inherits="Maticsoft.Web.UserControls.blockvote" %>
<div class="sbox"><h3>调查问卷</h3><p><a href="/vote/index.aspx">参与调查</a></p></div>
