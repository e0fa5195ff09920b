<%@ Page Language="C#" Inherits="tuan.Web.order.chinabank.Receive" AutoEventWireup="true" %>
<form id="form1" runat="server"></form>
