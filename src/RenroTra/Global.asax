<%@ Application Codebehind="Global.asax.cs" Inherits="RenroTra.WebApiApplication" Language="C#" %>
