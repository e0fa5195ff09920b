<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.Ajax_user" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
<h3><span id="order-pay-dialog-close" class="close" onclick="return X.boxClose();">关闭</span>用户详情</h3>
<table width="96%" class="coupons-table-xq">
<tr><td width="80"><b>Email：</b></td><td><span id="user_email" runat="server" /></td></tr>
<tr><td><b>用户名：</b></td><td><span id="user_username" runat="server" /></td></tr>
<tr><td><b>真实姓名：</b></td><td><span id="user_realname" runat="server" /></td></tr>
<tr><td><b>手机号码：</b></td><td><span id="user_mobile" runat="server" /></td></tr>
<tr><td><b>邮政编码：</b></td><td><span id="user_zipcode" runat="server" /></td></tr>
<tr><td><b>派送地址：</b></td><td><span id="user_address" runat="server" /></td></tr>
<tr><td><b>注册IP：</b></td><td><span id="user_ip" runat="server" /></td></tr>
<tr><td><b>账户余额：</b></td><td><span id="user_money" runat="server" /></td></tr>
<tr><td><b>积分：</b></td><td><span id="user_score" runat="server" /></td></tr>
<tr><td><b>消费次数：</b></td><td><span id="user_constcount" runat="server" /></td></tr>
<tr><td><b>消费金额：</b></td><td><span id="user_cost" runat="server" /></td></tr>
</table>
<form method="post" action="/webpage/ajaxPage/Ajax_user.aspx?Id=<%= user_Id.Value %>">
<input type="hidden" id="user_Id" runat="server" />
<p><b>线下充值：</b><input type="text" name="inputmoeny" size="8" /> <input type="submit" value="确定" /> 负数为扣减</p>
</form>
</div>
