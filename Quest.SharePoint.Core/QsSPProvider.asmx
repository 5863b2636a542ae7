<%@ WebService Language="C#" Class="Quest.SharePoint.Core.QsSPProvider" %>
