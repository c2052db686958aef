<%@ Page Language="C#" Inherits="CloudPublish.Web.ExtFieldServer" %>
