<%@ Page Language="C#" AutoEventWireup="true" Inherits="PG_FundsView" %>
