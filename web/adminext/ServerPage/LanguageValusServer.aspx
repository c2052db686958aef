<%@ Page Language="C#" Inherits="CloudPublish.Web.LanguageValusServer" %>
