<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" OptimizeStyles="true" %>
<html><head runat="server"><style type="text/css">.greeting { color: red; } #box .greeting { font-weight: bold; }</style></head>
<body><form runat="server"><div id="box"><span class="greeting">Hi</span></div>
<script type="text/javascript">$('greeting'); document.getElementById('box').className = 'greeting';</script></form></body></html>
