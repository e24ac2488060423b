<%@ Page Language="C#" AutoEventWireup="true" Inherits="JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.EcodialConversionRequested" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title></title></head>
<body>
  <form id="form1" runat="server">
    <h1><asp:Label ID="EcodialConversionLabel" runat="server" /></h1>
    <h2><asp:Label ID="DataConversionRequestLabel" runat="server" /></h2>
    <h3><asp:Literal ID="HowToLabel" runat="server" /></h3>
    <p><asp:Label ID="HowToExplanationLabel" runat="server" /></p>
    <p><asp:LinkButton ID="mainPageLink" runat="server" /></p>
  </form>
</body>
</html>
