<%@ Page Language="C#" Inherits="TELLAVEL.Turbo.TPage" %>
<html><head runat="server"></head><body><form runat="server">
	<t:TextBox ID="txt" runat="server" /><t:CompareValidator ID="cv" runat="server" ValidatedControlId="txt" />
</form></body></html>
