<%@ Control Language="C#" Inherits="tuan.Web.UserControls.uc_Location" %>
<%= pic %>
