<%@ Page Language="C#" Inherits="tuan.Web.order.tenpay.retunUrl" AutoEventWireup="true" %>
<form id="form1" runat="server"></form>
