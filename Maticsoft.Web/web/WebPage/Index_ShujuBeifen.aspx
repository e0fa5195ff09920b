<%@ Page Language="C#" Inherits="WebPage_Index_ShujuBeifen" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Index" Src="~/WebPage/UserControls/Index.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Index ID="Index1" runat="server" />
<h2>数据备份</h2>
<p><label><input type="radio" name="bfzl" value="all" checked="checked" />全部数据表</label>
  <label><input type="radio" name="bfzl" value="single" />单个数据表</label>
  <select name="tablename"><% foreach (System.Data.DataRow r in selectoptions.Rows) { %><option value="<%= r["value"] %>"><%= r["text"] %></option><% } %></select></p>
<p><input type="submit" name="buttontype" value="开始备份" /> <a href="index-shujuhuifu.aspx">数据恢复</a></p>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
