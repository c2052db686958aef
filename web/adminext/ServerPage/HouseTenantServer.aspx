<%@ Page Language="C#" Inherits="CloudPublish.Web.HouseTenantServer" %>
