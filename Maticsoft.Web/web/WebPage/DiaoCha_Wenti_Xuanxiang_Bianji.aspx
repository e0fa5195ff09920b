<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.WebForm1" %>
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
<asp:Literal ID="bianji" runat="server" />
<h3>编辑选项</h3>
<asp:Literal ID="Literal4" runat="server" />
<p>名称 <input type="text" id="name" runat="server" /></p>
<p>换行 <asp:Literal ID="Literal1" runat="server" /></p>
<p>输入框 <asp:Literal ID="Literal2" runat="server" /></p>
<p>状态 <asp:Literal ID="Literal3" runat="server" /></p>
<p>排序 <input type="text" id="ordername" runat="server" /></p>
<p><input type="submit" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
