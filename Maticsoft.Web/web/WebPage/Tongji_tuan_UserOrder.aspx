<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Tongji_tuan_UserOrder" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji_tuan" Src="~/WebPage/UserControls/Tongji_tuan.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji_tuan ID="Tongji1" runat="server" />
<h2>用户订单统计</h2>
<p>支付时间 从 <input type="text" id="beginTime" runat="server" onfocus="WdatePicker()" /> 到 <input type="text" id="endTime" runat="server" onfocus="WdatePicker()" />
  <asp:Button ID="Button1" runat="server" Text="统计" OnClick="Button1_Click" /></p>
<asp:GridView ID="GridView1" runat="server" AllowPaging="true" PageSize="20" OnPageIndexChanging="GridView1_PageIndexChanging" />
<asp:SqlDataSource ID="SqlDataSource1" runat="server" EnableViewState="false" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
