<%@ Page Language="C#" Inherits="tuan.Web.WebPage.freightsetting" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="logistics" Src="~/WebPage/UserControls/logistics.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:logistics ID="logistics1" runat="server" />
<%-- 单选项：名称、可选值、说明；选中的取自当前设置 --%>
<% string[][] options = {
     new string[] { "spanprojectems", "1", "跨项目合并运费", "0", "各项目分别计运费" },
     new string[] { "samefreight_spanprojectems", "1", "同一运费模板的项目合并", "0", "不合并" },
     new string[] { "sameseller_spanprojectems", "1", "同一商户的项目合并", "0", "不合并" },
     new string[] { "samenumber_spanprojectems", "1", "合并时数量累计", "0", "不累计" },
     new string[] { "computemode", "1", "多个项目取最高运费", "2", "多个项目运费相加" },
     new string[] { "payselectexpress", "1", "下单时选择快递公司", "2", "下单时不选快递公司" } };
   foreach (string[] o in options) { %>
<p><label><input type="radio" name="<%= o[0] %>" value="<%= o[1] %>"<%= _system[o[0]] == o[1] ? " checked" : "" %> /><%= o[2] %></label>
<label><input type="radio" name="<%= o[0] %>" value="<%= o[3] %>"<%= _system[o[0]] != o[1] ? " checked" : "" %> /><%= o[4] %></label></p>
<% } %>
<p><input type="submit" name="buttontype" value="保存" /></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
