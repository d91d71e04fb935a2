<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<html><head runat="server"></head><body><form runat="server">
<t:Manager runat="server"><Includes><t:ScriptFileInclude Src="~/app.js" /></Includes></t:Manager>
</form></body></html>
