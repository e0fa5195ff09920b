<%@ Page Language="C#" Inherits="Maticsoft.Web.order.mobile.callback" %>
<form id="form1" runat="server"></form>
