<%@ Page Language="C#" AutoEventWireup="false" Inherits="JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.EcodialConversion" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
  <form id="form1" runat="server">
    <h1><asp:Label ID="EcodialConversionLabel" runat="server" /></h1>
    <h2><asp:Label ID="DataConversionRequestLabel" runat="server" /></h2>
    <h3><asp:Literal ID="HowToLabel" runat="server" /></h3>
    <p><asp:Literal ID="HowToExplanationLabel1" runat="server" /></p>
    <p><asp:Literal ID="HowToExplanationLabel2" runat="server" /></p>
    <p><asp:Literal ID="HowToExplanationLabel3" runat="server" /></p>
    <p><asp:Label ID="EmailLabel" runat="server" AssociatedControlID="emailInput" /> <asp:TextBox ID="emailInput" runat="server" /></p>
    <p><asp:Label ID="CountryLabel" runat="server" AssociatedControlID="countryInput" /> <asp:TextBox ID="countryInput" runat="server" /></p>
    <p><asp:Label ID="ZipCodeLabel" runat="server" AssociatedControlID="zipCodeInput" /> <asp:TextBox ID="zipCodeInput" runat="server" /></p>
    <p><asp:Label ID="Ecodial4VersionLabel" runat="server" AssociatedControlID="versionList" /> <asp:DropDownList ID="versionList" runat="server" /></p>
    <p><asp:Label ID="Ecodial3FileLabel" runat="server" AssociatedControlID="ecodialUpload" /> <asp:FileUpload ID="ecodialUpload" runat="server" /></p>
    <p><asp:CheckBox ID="confirmationCheckBox" runat="server" /></p>
    <p><asp:Button ID="registration" runat="server" OnClick="ConversionRequest" /></p>
    <p><asp:Label ID="RequestedFieldsLabel" runat="server" /></p>
    <asp:Label ID="debugLabel" runat="server" />
  </form>
</body>
</html>
