<%@ Page Language="C#" AutoEventWireup="false" Inherits="JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.ConvertedEcodialDataDownload" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
  <form id="form1" runat="server">
    <h1><asp:Label ID="ConvertedDataAccessLabel" runat="server" /></h1>
    <h2><asp:Label ID="DataMigrationLabel" runat="server" /></h2>
    <h3><asp:Literal ID="HowToLabel" runat="server" /></h3>
    <p><asp:Label ID="HowToExplanationLabel" runat="server" /></p>
    <p><asp:Label ID="LogOnLabel" runat="server" AssociatedControlID="logOnInput" /> <asp:TextBox ID="logOnInput" runat="server" /></p>
    <p><asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="passwordInput" /> <asp:TextBox ID="passwordInput" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="registration" runat="server" OnClick="Validate" /></p>
    <p><asp:Label ID="RequestedFieldsLabel" runat="server" /></p>
    <asp:Label ID="debugLabel" runat="server" />
  </form>
</body>
</html>
