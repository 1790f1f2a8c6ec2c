<%@ Page language="c#" Codebehind="Callbacks2.aspx.cs" AutoEventWireup="false" Inherits="CacheDemos.Callbacks2" %>
<html>
  <body>
    <p><asp:Label id="Label1" runat="server" /></p>
    <p><asp:Label id="Label2" runat="server" /></p>
  </body>
</html>
