<%@ Page Language="C#" Inherits="Maticsoft.Web.team.ask" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvite" Src="~/UserControls/blockinvite.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="consult">
  <h2>答疑：<a href="/team.aspx?id=<%= strTeamID %>"><%= strTeamTitle %></a></h2>
  <asp:Literal ID="ltMsg" runat="server" />
  <asp:Panel ID="pask" runat="server">
    <p>对<%= strAbbreviation %>的这次团购有疑问？请在这里提问。</p>
    <input type="hidden" id="team_id" runat="server" />
    <input type="hidden" id="parent_id" runat="server" value="0" />
    <p><textarea id="consult_content" runat="server" rows="5" cols="60"></textarea></p>
    <p><input type="submit" id="commit" runat="server" value="提交" onserverclick="submit_ServerClick" /></p>
  </asp:Panel>
  <asp:Panel ID="PLogin" runat="server" Visible="false">
    <p>请先<a href="/account/login.aspx">登录</a>或<a href="/account/signup.aspx">注册</a>再提问。</p>
  </asp:Panel>
  <ul class="ask-list"><asp:Literal ID="ltAsk" runat="server" /></ul>
  <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</div>
<uc:blockshare ID="blockshare1" runat="server" />
<uc:blockinvite ID="blockinvite1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
