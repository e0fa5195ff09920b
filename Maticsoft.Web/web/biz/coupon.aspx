<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.coupon" %>
<%@ Register TagPrefix="uc" TagName="bizhead" Src="~/UserControls/bizhead.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:bizhead ID="bizhead1" runat="server" />
<form id="form1" runat="server">
<h2><%= strCouponname %>列表 <a href="/ajax/coupon.aspx?action=dialog" class="ajaxlink">验证<%= strCouponname %></a></h2>
<p>项目名称 <asp:TextBox ID="txttitle" runat="server" />
编号 <asp:TextBox ID="txtcoupon" runat="server" />
状态 <asp:DropDownList ID="ddlstate" runat="server"><asp:ListItem Value="0" Text="全部" /><asp:ListItem Value="Y" Text="已消费" /><asp:ListItem Value="N" Text="未消费" /></asp:DropDownList>
<input type="submit" name="btnselect" value="筛选" /></p>
<table id="orders-list" class="coupons-table">
<asp:Literal ID="ltCouponn" runat="server" />
</table>
<webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</form>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
