<%@ Control Language="C#" Inherits="tuan.Web.UserControls.uc_TeamTitle" %>
<div class="search">
  项目名称 <asp:TextBox ID="txtTitle" runat="server" />
  项目ID <asp:TextBox ID="txtId" runat="server" Columns="6" />
  <input type="submit" name="btnselect" value="筛选" />
</div>
