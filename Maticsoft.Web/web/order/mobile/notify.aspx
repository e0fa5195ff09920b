<%@ Page Language="C#" Inherits="Maticsoft.Web.order.mobile.notify" %>
<form id="form1" runat="server"></form>
