<%@ Page Language="C#" Inherits="tuan.Web.WebPage.Tongji_User" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Tongji" Src="~/WebPage/UserControls/Tongji.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Tongji ID="Tongji1" runat="server" />
<h2>用户统计</h2>
<p>从 <input type="text" name="before" value="<%= zuo %>" onfocus="WdatePicker()" /> 到 <input type="text" name="last" value="<%= today %>" onfocus="WdatePicker()" /> <input type="submit" name="search" value="查询" />
  <input type="submit" name="today" value="今天" /> <input type="submit" name="beforeDay" value="昨天" /></p>
<table><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></table>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
