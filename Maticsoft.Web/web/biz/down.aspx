<%@ Page Language="C#" Inherits="Maticsoft.Web.biz.down" %>
