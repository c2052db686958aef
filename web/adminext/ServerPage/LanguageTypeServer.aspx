<%@ Page Language="C#" Inherits="CloudPublish.Web.LanguageTypeServer" %>
