<%@ Application Inherits="Services_ELROLIA.WebApiApplication" Language="C#" %>
