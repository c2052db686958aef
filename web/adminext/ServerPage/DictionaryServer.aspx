<%@ Page Language="C#" Inherits="CloudPublish.Web.DictionaryServer" %>
