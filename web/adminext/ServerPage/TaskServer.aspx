<%@ Page Language="C#" Inherits="CloudPublish.Web.TaskServer" %>
