<%@ Application Inherits="sybevik.MvcApplication" Language="C#" %>
