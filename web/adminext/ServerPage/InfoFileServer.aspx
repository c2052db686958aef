<%@ Page Language="C#" Inherits="CloudPublish.Web.InfoFileServer" %>
