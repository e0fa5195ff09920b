<%@ Page Language="C#" Inherits="WebPage_Youhui_XinjianDaijin" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Youhui" Src="~/WebPage/UserControls/Youhui.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
<uc:HeaderControl ID="HeaderControl1" runat="server" />
<uc:Youhui ID="Youhui1" runat="server" />
<h2>新建代金券</h2>
<div class="field"><label>商户ID</label><input type="text" name="partner_id" value="0" /></div>
<div class="field"><label>项目ID</label><input type="text" name="team_id" value="0" /> 0 表示所有项目可用</div>
<div class="field"><label>代金券面额</label><input type="text" name="money" value="10" /></div>
<div class="field"><label>生成数量</label><input type="text" name="quantity" value="10" /> 每次最多1000张</div>
<div class="field"><label>开始日期</label><input type="text" name="begin_time" value="<%= DateTime.Now.ToString("yyyy-MM-dd") %>" onfocus="WdatePicker()" /></div>
<div class="field"><label>结束日期</label><input type="text" name="end_time" value="<%= DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd") %>" onfocus="WdatePicker()" /></div>
<div class="field"><label>行动代号</label><input type="text" name="code" value="<%= time %>" /></div>
<div class="act"><input type="submit" name="commit" value="生成" /></div>
<uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
