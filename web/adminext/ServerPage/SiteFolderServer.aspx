<%@ Page Language="C#" Inherits="CloudPublish.Web.SiteFolderServer" %>
