<%@ Page Language="C#" Inherits="Maticsoft.Web.order.yeepay.callback" %>
<form id="form1" runat="server"></form>
