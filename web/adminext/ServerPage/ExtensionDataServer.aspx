<%@ Page Language="C#" Inherits="CloudPublish.Web.ExtensionDataServer" %>
