<%@ Page Language="C#" Inherits="CloudPublish.Web.CityServer" %>
