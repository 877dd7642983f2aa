<%@ WebService Language="C#" Class="SubastasWs.Service1" %>
