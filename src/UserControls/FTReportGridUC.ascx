<%@ Control Language="C#" Inherits="FTReportGridUC" %>
