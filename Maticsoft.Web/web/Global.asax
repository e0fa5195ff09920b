<%@ Application Language="C#" Inherits="tuan.Web.Global" %>
