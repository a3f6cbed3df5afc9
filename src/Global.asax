<%@ Application Codebehind="Global.asax.cs" Inherits="EADWebProject.MvcApplication" Language="C#" %>
