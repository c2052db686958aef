<%@ Page Language="C#" Inherits="CloudPublish.Web.TaskFileServer" %>
