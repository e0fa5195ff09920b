<%@ Page Language="C#" Inherits="tuan.Web.ajax.wuliu" %>
