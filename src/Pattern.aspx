<%@ Page language="c#" Codebehind="Pattern.aspx.cs" AutoEventWireup="false" Inherits="CacheDemos.Pattern" %>
<html>
  <body>
    <p>The DataSet is kept in the cache for one hour.</p>
  </body>
</html>
