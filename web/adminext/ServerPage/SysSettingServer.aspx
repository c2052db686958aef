<%@ Page Language="C#" Inherits="CloudPublish.Web.SysSettingServer" %>
