<%@ Page Language="C#" Inherits="tuan.Web.ajax.fare_template" %>
