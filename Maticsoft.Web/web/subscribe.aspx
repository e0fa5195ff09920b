<%@ Page Language="C#" Inherits="Maticsoft.Web.subscribe" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blocksubscribe" Src="~/UserControls/blocksubscribe.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body class="subscribe">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="deal-none">
  <h2>本城市今日暂无团购</h2>
  <p>订阅后每天第一时间获得最新团购信息，或 <a href="/city.aspx">看看其他城市</a>、<a href="/team/index.aspx">往期团购</a>。</p>
</div>
<form method="post" action="/subscribe.aspx"><p>Email <input type="text" name="email" /> <input type="submit" value="订阅" /></p></form>
<uc:blocksubscribe ID="blocksubscribe1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
