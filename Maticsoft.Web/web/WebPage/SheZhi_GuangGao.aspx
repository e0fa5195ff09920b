<%@ Page Language="C#" Inherits="Maticsoft.Web.WebPage.SheZhi_Guangao" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>广告位</h2>
<p>名称 <textarea id="locationname" runat="server" rows="1" cols="40"></textarea></p>
<p>位置 <asp:DropDownList ID="ddllocation" runat="server"><asp:ListItem Value="1">首页显示</asp:ListItem><asp:ListItem Value="2">右侧显示</asp:ListItem></asp:DropDownList>
  状态 <asp:DropDownList ID="ddldisplay" runat="server"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:DropDownList></p>
<p>宽 <asp:TextBox ID="txttitle" runat="server" /> 高 <asp:TextBox ID="txtheight" runat="server" /></p>
<p>开始 <asp:TextBox ID="txtstart" runat="server" /> 结束 <asp:TextBox ID="txtend" runat="server" /></p>
<p>内容(HTML)<br /><asp:TextBox ID="txthtml" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
<p><asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button1_Click" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
