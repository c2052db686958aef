<%@ Page Language="C#" Inherits="CloudPublish.Web.SysLogServer" %>
