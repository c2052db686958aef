<%@ Page Language="C#" Inherits="CloudPublish.Web.FamiliarServer" %>
