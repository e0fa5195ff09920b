<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.index" %>
<%@ Register TagPrefix="uc" TagName="bizhead" Src="~/UserControls/bizhead.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:bizhead ID="bizhead1" runat="server" />
<form id="form1" runat="server">
<h2>我的项目</h2>
<table id="orders-list" class="coupons-table">
<tr><th>ID</th><th>项目名称</th><th>城市</th><th>日期</th><th>成交</th><th>价格</th><th>操作</th></tr>
<asp:Literal ID="ltTeam" runat="server" />
</table>
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="30" OnPageChanged="pager_PageChanged" />
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
