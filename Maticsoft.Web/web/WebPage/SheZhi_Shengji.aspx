<%@ Page Language="C#" Inherits="WebPage_SheZhi_Shengji" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="SheZhi" Src="~/WebPage/UserControls/SheZhi.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:SheZhi ID="SheZhi1" runat="server" />
<h2>系统升级</h2>
<p>当前版本 3.9，服务器版本 <%= serverversion %></p>
<p>已是最新版本：<%= newversion %></p>
<div><%= des %></div>
<div><%= down %></div>
</form>
</body>
</html>
