<%@ Page Language="C#" AutoEventWireup="false" Inherits="JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.IdSpecConversion" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
  <form id="form1" runat="server">
    <h1><asp:Label ID="IDSpecConversionLabel" runat="server" /></h1>
    <h2><asp:Label ID="DataConversionRequestLabel" runat="server" /></h2>
    <h3><asp:Literal ID="HowToLabel" runat="server" /></h3>
    <p><asp:Literal ID="HowToExplanationLabel1" runat="server" /></p>
    <p><asp:Literal ID="HowToExplanationLabel2" runat="server" /></p>
    <p><asp:Literal ID="HowToExplanationLabel3" runat="server" /></p>
    <p><asp:Label ID="EmailLabel" runat="server" AssociatedControlID="emailInput" /> <asp:TextBox ID="emailInput" runat="server" /></p>
    <p><asp:Label ID="IdSpecVersionLabel" runat="server" AssociatedControlID="idSpecVersionList" /> <asp:DropDownList ID="idSpecVersionList" runat="server" /></p>
    <p><asp:Label ID="Ecodial4VersionLabel" runat="server" AssociatedControlID="ecodialVersionList" /> <asp:DropDownList ID="ecodialVersionList" runat="server" /></p>
    <p><asp:Label ID="IdSpecFileLabel" runat="server" AssociatedControlID="idSpecUpload" /> <asp:FileUpload ID="idSpecUpload" runat="server" /></p>
    <p><asp:Button ID="registration" runat="server" OnClick="ConversionRequest" /></p>
    <p><asp:Label ID="RequestedFieldsLabel" runat="server" /></p>
    <asp:Label ID="debugLabel" runat="server" />
  </form>
</body>
</html>
