<%@ Page Language="C#" Inherits="WebPage_Project_DangqianXiangmu" %>
<%@ Register TagPrefix="uc" TagName="HeaderControl" Src="~/UserControls/HeaderControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="FooterControl" Src="~/UserControls/FooterControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="Project" Src="~/WebPage/UserControls/Project.ascx" %>
<%@ Register TagPrefix="uc" TagName="uc_TeamTitle" Src="~/UserControls/uc_TeamTitle.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<!-- #include file="Project_list.inc" -->
