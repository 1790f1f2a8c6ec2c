<%@ Page language="c#" Codebehind="Cache-API.aspx.cs" AutoEventWireup="false" Inherits="CacheDemos.CacheAPI" %>
<html>
  <body>
    <form runat="server">
      <p>Each entry expires after <asp:Label id="DurationLabel" runat="server" />.</p>
      <p>Item one: <asp:Label id="Item1Label" runat="server" /></p>
      <p>Item two (depends on item one): <asp:Label id="ItemLabel2" runat="server" /></p>
      <p>New value for item one: <asp:TextBox id="TextBox1" runat="server" />
        <asp:Button id="UpdateOneButton" runat="server" Text="Update one" />
        <asp:Button id="DeleteOneButton" runat="server" Text="Delete one" /></p>
      <p>New value for item two: <asp:TextBox id="TextBox2" runat="server" />
        <asp:Button id="UpdateTwoButton" runat="server" Text="Update two" />
        <asp:Button id="DeleteTwoButton" runat="server" Text="Delete two" /></p>
    </form>
  </body>
</html>
