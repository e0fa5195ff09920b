<%@ Page Language="C#" Inherits="tuan.Web.ajax.list_comments" %>
