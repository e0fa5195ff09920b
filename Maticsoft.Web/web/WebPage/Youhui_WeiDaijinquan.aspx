<%@ Page Language="C#" Inherits="Youhui_WeiDaijinquan" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Youhui" Src="~/WebPage/UserControls/Youhui.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Youhui ID="Youhui1" runat="server" />
<h2>未用代金券</h2>
<div class="search">项目ID <asp:TextBox ID="txtteamid" runat="server" Columns="6" /> 商户ID <asp:TextBox ID="txtparent" runat="server" Columns="6" />
行动代号 <asp:TextBox ID="txtcode" runat="server" Columns="12" />
<input type="submit" name="saiXuan" value="筛选" /> <input type="submit" name="download" value="下载" /> <input type="submit" name="txtdown" value="txt下载" />
<input type="submit" name="delete" value="删除" onclick="return confirm('确定删除全部未用代金券？');" /></div>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="Literal1" runat="server" />
<asp:Literal ID="Literal2" runat="server" />
</table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="30" OnPageChanged="AspNetPager1_PageChanged" />
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
