<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.DiaoCha_Wenti_Xuanxiang_Tianjia" %>
<%@ Register TagPrefix="uc" TagName="DiaoCha" Src="~/WebPage/UserControls/DiaoCha.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:DiaoCha ID="DiaoCha1" runat="server" />
<asp:Literal ID="Literal1" runat="server" />
<form method="post" action="">
<asp:Literal ID="Literal2" runat="server" />
<p>名称 <input type="text" name="name" size="30" /></p>
<p>换行 <label><input type="radio" name="is_br" value="1" />换行</label> <label><input type="radio" name="is_br" value="0" checked="checked" />不换行</label></p>
<p>输入框 <label><input type="radio" name="is_input" value="1" />有</label> <label><input type="radio" name="is_input" value="0" checked="checked" />无</label></p>
<p>状态 <label><input type="radio" name="is_show" value="1" checked="checked" />显示</label> <label><input type="radio" name="is_show" value="0" />隐藏</label></p>
<p>排序 <input type="text" name="order" value="0" /></p>
<p><input type="submit" value="添加" /></p>
</form>
</body>
</html>
