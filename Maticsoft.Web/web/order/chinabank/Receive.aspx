<%@ Page Language="C#" Inherits="tuan.Web.order.chinabank.Receive" %>
<form id="form1" runat="server"></form>
