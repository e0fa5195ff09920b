<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.DiaoCha_Bianji" %>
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
</form>
<h2>编辑问题</h2>
<form method="post" action="DiaoCha_Bianji.aspx">
<asp:Literal ID="Literal5" runat="server" />
<p>标题 <asp:Literal ID="Literal3" runat="server" /></p>
<p>类型 <asp:Literal ID="Literal1" runat="server" /></p>
<p>状态 <asp:Literal ID="Literal2" runat="server" /></p>
<p>排序 <asp:Literal ID="Literal4" runat="server" /></p>
<p><input type="submit" value="保存" /> <a href="DiaoCha_Wenti.aspx">返回问题列表</a></p>
</form>
<uc:FooterControl ID="FooterControl1" runat="server" />
</body>
</html>
