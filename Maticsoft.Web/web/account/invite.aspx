<%@ Page Language="C#" Inherits="Maticsoft.Web.account.invite" %>
<%@ Register TagPrefix="uc" TagName="CHeaderControl" Src="~/UserControls/CHeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="CFooterControl" Src="~/UserControls/CFooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockinvitetip" Src="~/UserControls/blockinvitetip.ascx" %>
<%@ Register TagPrefix="uc" TagName="blockshare" Src="~/UserControls/blockshare.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<form id="form1" runat="server">
<h2>邀请有奖</h2>
<p>每邀请一位好友首次购买，您将获得 <%= strCurrency %><%= strInvitecredit %> 返利。已邀请 <%= strCount %> 位好友，可获返利 <%= strCurrency %><%= strMoney %>。</p>
<p>您的专用邀请链接：<input type="text" id="share-link" size="60" readonly="readonly" value="<%= strWebSite %>/index.aspx?r=<%= strUserID %>" /></p>
<asp:Panel ID="pimg" runat="server">
<p>今日团购：<a href="<%= strWebSite %>/team.aspx?id=<%= strTeamID %>&amp;r=<%= strUserID %>"><%= strTeamTitle %></a> <img src="<%= strTeamImg %>" alt="" /></p>
</asp:Panel>
<h3>通过邮件邀请</h3>
<p>好友的Email（每行一个）<br /><textarea name="recipients" rows="4" cols="50"></textarea></p>
<p>邀请内容<br /><textarea name="invitation_content" rows="4" cols="50"><%= strRealName %>邀请您来<%= strWebName %>团购</textarea></p>
<p><input type="submit" value="发送邀请" /></p>
<p><a href="/account/referpending.aspx">未购买的好友</a> <a href="/account/referdone.aspx">已购买的好友</a></p>
</form>
<uc:blockinvitetip ID="blockinvitetip1" runat="server" />
<uc:blockshare ID="blockshare1" runat="server" />
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
