<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.DiaoCha_NewPage" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="DiaoCha" Src="~/WebPage/UserControls/DiaoCha.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:DiaoCha ID="DiaoCha1" runat="server" />
<h2>添加问题</h2>
<p>标题 <input type="text" name="title" size="30" /></p>
<p>类型 <label><input type="radio" name="type" value="radio" checked="checked" />单选</label> <label><input type="radio" name="type" value="checkbox" />多选</label></p>
<p>状态 <label><input type="radio" name="is_show" value="1" checked="checked" />显示</label> <label><input type="radio" name="is_show" value="0" />隐藏</label></p>
<p>排序 <input type="text" name="order" value="0" /></p>
<p><input type="submit" value="添加" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
