<%@ Page Language="C#" Inherits="CloudPublish.Web.ExtensionFieldServer" %>
