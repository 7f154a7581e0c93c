<%@ Page Language="C#" %>
<%@ Register Assembly="Tibco.SharePointBW.Webparts" Namespace="Tibco.SharePointBW.Webparts.TibcoRefreshData2010" TagPrefix="tibco2010" %>
<%@ Register Assembly="Tibco.SharePointBW.Webparts" Namespace="Tibco.SharePointBW.Webparts.TibcoRefreshData2016" TagPrefix="tibco2016" %>
<%@ Register Assembly="SharePointHost" Namespace="SharePointHost" TagPrefix="host" %>
<%-- The page of the host example (stubs/SharePointHost) that holds the plug-in's two Refresh Data web parts. --%>
<html>
<head><title>Refresh Data</title></head>
<body>
  <form id="RefreshDataForm" runat="server">
    <host:WebPartFrame runat="server">
      <tibco2010:TibcoRefreshData2010 ID="RefreshData2010" runat="server" />
      <tibco2016:TibcoRefreshData2016 ID="RefreshData2016" runat="server" />
    </host:WebPartFrame>
  </form>
</body>
</html>
