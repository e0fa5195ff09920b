<%@ Page Language="C#" Inherits="Maticsoft.Web.help.pendant" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="helpmenu" Src="~/UserControls/helpmenu.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:helpmenu ID="helpmenu1" runat="server" />
</form>
<div id="pendant">
  <h2>团购挂件</h2>
  <p>把今日团购放到您的网站上：选好样式，复制下面的代码贴到网页里。</p>
  <form method="get" action="pendant.aspx">
    <p>城市 <select name="cityid"><asp:Literal ID="litcity" runat="server" /></select></p>
    <p>样式 <select name="stype"><option value="1">图片</option><option value="2">文字</option><option value="3">瀑布流</option></select></p>
    <p>配色 <select name="bg"><option value="0">橙色</option><option value="1">蓝色</option><option value="2">浅橙</option><option value="3">黑色</option></select></p>
    <p>宽 <input type="number" name="width" value="224" /> 高 <input type="number" name="height" value="360" /></p>
    <p><input type="submit" value="生成代码" /></p>
  </form>
  <% if (!string.IsNullOrEmpty(Request.QueryString["stype"])) {
       string src = Request.Url.GetLeftPart(UriPartial.Authority) + "/help/pendantShow.aspx?cityid=" + Server.UrlEncode(Request.QueryString["cityid"])
         + "&stype=" + Server.UrlEncode(Request.QueryString["stype"]) + "&bg=" + Server.UrlEncode(Request.QueryString["bg"])
         + "&width=" + Server.UrlEncode(Request.QueryString["width"]) + "&height=" + Server.UrlEncode(Request.QueryString["height"]);
       string code = "<iframe src=\"" + HttpUtility.HtmlAttributeEncode(src) + "\" width=\"" + HttpUtility.HtmlAttributeEncode(Request.QueryString["width"])
         + "\" height=\"" + HttpUtility.HtmlAttributeEncode(Request.QueryString["height"]) + "\" frameborder=\"0\" scrolling=\"no\"></iframe>"; %>
  <p><textarea id="pendant-code" rows="4" cols="80" readonly="readonly"><%= Server.HtmlEncode(code) %></textarea></p>
  <p>预览：</p><%= code %>
  <% } %>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
