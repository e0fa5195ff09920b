<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.ajaxPage.NewType1" %>
<div id="order-pay-dialog" class="order-pay-dialog-c">
<h3><span id="order-pay-dialog-close" class="close" onclick="return X.boxClose();">关闭</span><span id="bian" runat="server">编辑</span><span id="xin" runat="server">新建</span><span id="mingcheng" runat="server"></span></h3>
<form id="categoryform" runat="server" action="/WebPage/ajaxPage/Type.aspx">
<input type="hidden" name="id" value="<%= cid %>" /><input type="hidden" name="zone" value="<%= zone %>" />
<table width="96%" class="coupons-table-xq">
<tr><td width="80">中文名称</td><td><input type="text" id="name" runat="server" /></td></tr>
<tr><td>英文名称</td><td><input type="text" id="ename" runat="server" /></td></tr>
<tr><td>首字母</td><td><input type="text" id="letter" runat="server" maxlength="1" /></td></tr>
<tr><td>自定义分组</td><td><input type="text" id="czone" runat="server" /></td></tr>
<tr><td>导航显示</td><td><input type="text" id="display" runat="server" value="Y" /> Y/N</td></tr>
<tr><td>排序</td><td><input type="text" id="sort_order" runat="server" value="0" /></td></tr>
<%= message %>
<tr><td></td><td><input type="submit" name="buttontype" value="确定" /></td></tr>
</table>
</form>
</div>
