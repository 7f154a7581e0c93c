/*
 * Starts the project's own service hosts on a free port and calls four of them over WCF with
 * BasicHttpBinding, as a remote client would. EMS and HTTP root settings are stored beforehand, so
 * the config services have data to return. One call registers a receiver, which is then checked
 * directly in the farm. The hosts are aborted in finally so a failed assertion does not leave the
 * port open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.ListAccess;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    public class HostTests : FarmTest
    {
        private static T Client<T>(int port, string service)
        {
            // Service URLs sit under the demo site's _vti_bin path as name.svc.
            return new ChannelFactory<T>(new BasicHttpBinding(), "http://127.0.0.1:" + port + "/sites/demo/_vti_bin/" + service + ".svc").CreateChannel();
        }

        [Fact]
        public void The_four_services_answer_through_the_projects_factory()
        {
            new EMSServerConfigManagement().AddEMSServerConfigInfo4RootWeb(DemoSite, new EMSConfig { ProviderURL = "tcp://localhost:7222", EMSPassword = "secret" });
            new HttpConfigManagement().AddHttpServerConfigInfo4RootWeb(DemoSite, new HttpConfig { ServerUrl = "http://localhost:9/bw" });
            int port = FreePort();
            List<ServiceHost> hosts = SharePointHost.Program.OpenServices(port);
            try
            {
                Assert.Equal("Team Contacts", Client<IListsManagement>(port, "ListsManagement").GetListsByWebName(DemoSite, "team").Single().ListName);
                Assert.Equal("Event types for selected lists registered successfully.",
                    Client<IRegisterEventHandleManager>(port, "RegisterEventHandleManager").register4Lists(ConfigurationTests.ListRegistration("ItemAdded")));
                Assert.Equal(1, new Microsoft.SharePoint.SPSite(DemoSite).RootWeb.Lists["Products"].EventReceivers.Count);
                EMSConfig ems = Client<IEMSServerConfigManagement>(port, "EMSServerConfigManagement").GetEMSServerConfigInfoByKey4RootWeb(DemoSite);
                // The password comes back in clear text over the service, so decryption happens on
                // the server side.
                Assert.Equal("secret", ems.EMSPassword);
                Assert.Equal("http://localhost:9/bw", Client<IHttpConfigManagement>(port, "HttpConfigManagement").GetHttpServerConfigInfoByKey4RootWeb(DemoSite).ServerUrl);
            }
            finally
            {
                hosts.ForEach(h => h.Abort());
            }
        }
    }
}
