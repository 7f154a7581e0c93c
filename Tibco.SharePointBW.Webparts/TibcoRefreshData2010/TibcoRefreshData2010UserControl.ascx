<%@ Control Language="C#" AutoEventWireup="true" Inherits="Tibco.SharePointBW.Webparts.TibcoRefreshData2010.TibcoRefreshData2010UserControl" %>
<asp:Button ID="btnRefreshData" runat="server" Text="Refresh Data from External Application" Width="300px" OnClick="btnRefreshData_Click" />
