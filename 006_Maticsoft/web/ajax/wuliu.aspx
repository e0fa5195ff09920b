<%@ Page Language="C#" AutoEventWireup="true" Inherits="tuan.Web.ajax.wuliu" %>
