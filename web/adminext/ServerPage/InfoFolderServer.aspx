<%@ Page Language="C#" Inherits="CloudPublish.Web.InfoFolderServer" %>
