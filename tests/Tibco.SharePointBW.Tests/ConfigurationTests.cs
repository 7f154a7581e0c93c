/*
 * Tests the configuration side of the tool against a copied sample farm and an in-process EMS
 * server, with no events fired. EMS and HTTP root settings are stored encrypted on a site
 * collection's root web and read back in clear text. Destinations are kept per list and per
 * notification type. Event receivers are registered for lists, webs, sites and content types and
 * removed again. A purge clears everything. The three manager fields hold no per-test state; each
 * assertion reads the farm back, often through a fresh SPSite, so it sees what was persisted
 * rather than a cached object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SharePoint;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.PowerShell;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    public class ConfigurationTests : EmsTest
    {
        /// <summary>
        /// The assembly and class names are written into every receiver the tests register.
        /// Unregistering and the receiver-count assertions match on this assembly, which is how the
        /// tool's own receivers are told apart from foreign ones.
        /// </summary>
        public const string ReceiverAssembly = "Tibco.SharePointBW.EventHandler, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0d50a7099c2683c2";
        public const string ReceiverClass = "Tibco.SharePointBW.EventHandler.TibcoEventHandler4ListItem";

        private readonly EMSServerConfigManagement ems = new EMSServerConfigManagement();
        private readonly HttpConfigManagement http = new HttpConfigManagement();
        private readonly RegisterEventHandleManager register = new RegisterEventHandleManager();

        /// <summary>
        /// Builds a registration for the root web ("") of the demo site collection that targets the
        /// Products list by title. EventHandlerTests and HostTests reuse it, so changing its
        /// defaults changes what those tests register.
        /// </summary>
        public static RegisterConfig4Lists ListRegistration(params string[] eventTypes)
        {
            return new RegisterConfig4Lists
            {
                SiteUrl = DemoSite, WebName = "", ListNames = new List<string> { "Products" },
                AssemblyName = ReceiverAssembly, Classname = ReceiverClass, EventTypeList = eventTypes.ToList()
            };
        }

        [Fact]
        public void Root_EMS_configuration_is_stored_encrypted_read_back_clear_and_deleted()
        {
            // The farm file is copied before any configuration is added, so the copy is a farm in
            // its starting state that differs only in its path.
            string otherFarm = Path.Combine(Folder, "other-farm.xml");
            File.Copy(Environment.GetEnvironmentVariable("SP_FARM"), otherFarm);
            EMSConfig config = NonJndiConfig();
            config.JNDIPassword = "jndi-secret";
            ems.AddEMSServerConfigInfo4RootWeb(DemoSite, config);

            // Reads the raw stored property, bypassing the manager, to check what sits at rest.
            // Since "jndi-secret" also contains "secret", the DoesNotContain check covers both
            // passwords.
            string stored = (string)new SPSite(DemoSite).RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY];
            Assert.DoesNotContain("secret", stored);
            Assert.Contains("encrypted=\"true\"", stored);

            // Reading through the team subweb's URL still finds the settings stored on the demo
            // root web. The root site collection has none of its own, so the settings are kept per
            // site collection.
            EMSConfig read = ems.GetEMSServerConfigInfoByKey4RootWeb(DemoSite + "/team");
            Assert.Equal(config.ProviderURL, read.ProviderURL);
            Assert.Equal("secret", read.EMSPassword);
            Assert.Equal("jndi-secret", read.JNDIPassword);
            Assert.Null(ems.GetEMSServerConfigInfoByKey4RootWeb(RootSite));

            // Deleting takes the same config object that was added.
            ems.DeleteEMSServerConfigInfo4RootWeb(DemoSite, config);
            Assert.Null(ems.GetEMSServerConfigInfoByKey4RootWeb(DemoSite));

            // the key is the farm's own, the same for EMS and HTTP: another farm gets another key
            string key = EMSServerConfigManagement.GlobalSecurityKey;
            Assert.Equal(key, HttpConfigManagement.GlobalSecurityKey);
            Environment.SetEnvironmentVariable("SP_FARM", otherFarm);
            Assert.NotEqual(key, EMSServerConfigManagement.GlobalSecurityKey);
        }

        [Fact]
        public void List_destinations_of_one_kind_replace_the_other_and_are_listed_by_web_and_site_collection()
        {
            string eh = EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, rd = EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA;
            // The event-handler and refresh-data types coexist on the same list, each with its own
            // destination.
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", eh, "events.topic", "Topic");
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", rd, "refresh.topic", "Topic");
            // The config lookup returns a pair: the destination kind first, then its name.
            Assert.Equal(new[] { "Topic", "events.topic" }, ems.GetEMSDestinationConfigByKey4List(DemoSite, false, "/", "Products", eh));

            // A second destination of the same notification type replaces the first even when its
            // kind differs. The old Topic is gone, while the refresh-data topic of the other type
            // is untouched.
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", eh, "events.queue", "Queue");
            Assert.Null(ems.GetEMSDestinationNameByKey4List(DemoSite, false, "/", "Products", eh, "Topic"));
            Assert.Equal(new[] { "Queue", "events.queue" }, ems.GetEMSDestinationConfigByKey4List(DemoSite, false, "/", "Products", eh));
            Assert.Equal(new[] { "Topic", "refresh.topic" }, ems.GetEMSDestinationConfigByKey4List(DemoSite, false, "/", "Products", rd));

            SPList products = DemoList("Products");
            // Each row is the list ID, list title, destination name and notification type, here
            // filtered by type and kind.
            string[] byWeb = ems.GetEMSDestinationNameByWeb(DemoSite, false, "/", eh, "Queue").Single();
            Assert.Equal(new[] { products.ID.ToString(), "Products", "events.queue", eh }, byWeb);
            // the site collection lists the topics of both notification types
            List<string[]> bySite = ems.GetEMSDestinationNameBySiteCollection(DemoSite, null);
            // Only refresh-data still has a topic after the replacement, so this is the single
            // row.
            Assert.Equal(new[] { products.ID.ToString(), "Products", "refresh.topic", rd }, bySite.Single());
            Assert.Empty(ems.GetEMSDestinationNameBySiteCollection(DemoSite, new List<string> { eh }));

            ems.DeleteEMSDestinationName4List(DemoSite, false, "/", "Products", eh, "Queue");
            // Here the flag is true and the web and list are given by their GUIDs instead of path
            // and title. After deletion the lookup returns two empty strings rather than null.
            Assert.Equal(new[] { "", "" }, ems.GetEMSDestinationConfigByKey4List(DemoSite, true, products.ParentWeb.ID.ToString(), products.ID.ToString(), eh));
        }

        [Fact]
        public void Adding_a_destination_for_all_lists_skips_hidden_ones()
        {
            // A null list name applies the destination to every list of the web.
            ems.AddEMSDestinationName4List(DemoSite, false, "/", null, EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "all.topic", "Topic");
            List<string[]> lines = ems.GetEMSDestinationNameByWeb(DemoSite, false, "/", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "Topic");
            // Six matches the visible-list count that GetListsByWebName reports for the same web
            // in ListsAndPublishingTests.
            Assert.Equal(6, lines.Count);
            Assert.DoesNotContain(lines, l => l[1] == "TaxonomyHiddenList");
        }

        [Fact]
        public void Deleting_the_root_configuration_clears_the_lists_destinations_and_the_tools_receivers()
        {
            EMSConfig config = NonJndiConfig();
            ems.AddEMSServerConfigInfo4RootWeb(DemoSite, config);
            // The destination is on a list of the team subweb, and the receiver is on Products in
            // the root web. Both are expected to go when the root settings are deleted.
            ems.AddEMSDestinationName4List(DemoSite, false, "/team", "Team Contacts", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "contacts", "Topic");
            register.register4Lists(ListRegistration("ItemAdded"));

            ems.DeleteEMSServerConfigInfo4RootWeb(DemoSite, config);

            Assert.Empty(ems.GetEMSDestinationNameBySiteCollection(DemoSite, null));
            Assert.Equal(0, DemoList("Products").EventReceivers.Count);
        }

        [Fact]
        public void HTTP_root_configuration_is_added_read_and_deleted()
        {
            string otherFarm = Path.Combine(Folder, "other-farm.xml");
            File.Copy(Environment.GetEnvironmentVariable("SP_FARM"), otherFarm);
            // The two retry values are stored as given. The test checks Retries and the clear-text
            // password after reading back.
            HttpConfig config = new HttpConfig { ServerUrl = "http://localhost:9/bw", Retries = 2, RetriesInterval = 10, UserName = "bw", Password = "pw" };
            http.AddHttpServerConfigInfo4RootWeb(DemoSite, config);
            HttpConfig read = http.GetHttpServerConfigInfoByKey4RootWeb(DemoSite);
            Assert.Equal("http://localhost:9/bw", read.ServerUrl);
            Assert.Equal(2, read.Retries);
            Assert.Equal("pw", read.Password);

            http.DeleteHttpServerConfigInfo4RootWeb(DemoSite, config);
            Assert.Null(http.GetHttpServerConfigInfoByKey4RootWeb(DemoSite));

            // the key is the farm's own: another farm gets another key
            string key = HttpConfigManagement.GlobalSecurityKey;
            Environment.SetEnvironmentVariable("SP_FARM", otherFarm);
            Assert.NotEqual(key, HttpConfigManagement.GlobalSecurityKey);
        }

        [Fact]
        public void HTTP_list_destinations_are_counted_and_deleted()
        {
            // Destinations are stored in the list's root-folder property bag under the config key,
            // the list title and the event name. A ".Count" entry sits beside entries numbered
            // from 1 and appended directly to the key. For example, two adds give Count 2, with
            // the second URL under key + 2.
            string key = HttpConfig.HTTP_CONFIG_KEY + ".Products.ItemAdded";
            http.AddHTTPDestinationName4List(DemoSite, false, "/", "Products", "ItemAdded", HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER, new HttpConfig { ServerUrl = "http://localhost:1/a" });
            http.AddHTTPDestinationName4List(DemoSite, false, "/", "Products", "ItemAdded", HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER, new HttpConfig { ServerUrl = "http://localhost:2/b" });

            System.Collections.Hashtable properties = DemoList("Products").RootFolder.Properties;
            Assert.Equal(2, Convert.ToInt32(properties[key + ".Count"]));
            // Stored entries are encrypted XML, so reading one needs the farm's global key.
            Assert.Equal("http://localhost:2/b", HttpConfig.RestoreHttpConfigByXML((string)properties[key + 2], HttpConfigManagement.GlobalSecurityKey).ServerUrl);

            // A null last argument removes every entry for this list and event. Count drops to 0
            // but stays present, while the numbered keys are removed.
            http.DeleteHTTPDestinationName4List(DemoSite, false, "/", "Products", "ItemAdded", HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER, null);
            properties = DemoList("Products").RootFolder.Properties;
            Assert.Equal(0, Convert.ToInt32(properties[key + ".Count"]));
            Assert.False(properties.ContainsKey(key + 1) || properties.ContainsKey(key + 2));
        }

        [Fact]
        public void Lists_are_registered_by_guid_and_name_and_only_the_tools_receivers_of_the_types_are_unregistered()
        {
            SPList products = DemoList("Products");
            RegisterConfig4Lists byGuid = ListRegistration("ItemAdded", "ItemUpdated");
            // Clearing ListNames and setting WebGUID and ListGUIDs makes the registration pick the
            // list by ID.
            byGuid.ListNames = null;
            byGuid.WebGUID = products.ParentWeb.ID.ToString();
            byGuid.ListGUIDs = new List<string> { products.ID.ToString() };
            Assert.Equal("Event types for selected lists registered successfully.", register.register4Lists(byGuid));
            register.register4Lists(ListRegistration("ItemDeleted"));
            // An unknown event type is reported by name in single quotes, both when lists are
            // given by name and when they are given by GUID.
            Assert.Contains("'NoSuchEvent'", register.register4Lists(ListRegistration("NoSuchEvent")));
            byGuid.EventTypeList = new List<string> { "NoSuchEvent" };
            Assert.Contains("'NoSuchEvent'", register.register4Lists(byGuid));
            // A receiver from another assembly, added straight through the SharePoint API, lets
            // the test check that unregistering leaves foreign receivers alone.
            products.EventReceivers.Add(SPEventReceiverType.ItemAdded, "Other.Receivers, Version=1.0.0.0", "Other.Receiver");

            Assert.Equal("Event Types were unregistered successfully.", register.unRegister4Lists(ListRegistration("ItemAdded", "ItemDeleted")));

            List<SPEventReceiverDefinition> left = DemoList("Products").EventReceivers.Cast<SPEventReceiverDefinition>().ToList();
            // What remains is the tool's ItemUpdated and the foreign ItemAdded, in this order.
            // Only the tool's ItemAdded and ItemDeleted were removed.
            Assert.Equal(new[] { "ItemUpdated:" + ReceiverAssembly, "ItemAdded:Other.Receivers, Version=1.0.0.0" }, left.Select(r => r.Type + ":" + r.Assembly));
            // With neither list names nor GUIDs there is nothing to register, and the message says
            // so.
            Assert.Equal("No list needs to be registered.", register.register4Lists(new RegisterConfig4Lists { SiteUrl = DemoSite, WebName = "" }));
        }

        [Fact]
        public void Webs_sites_and_content_types_are_registered_and_unregistered()
        {
            // This registration carries no EventTypeList, so the six receivers expected on the
            // team web are chosen by register4Webs itself.
            RegisterConfig4Webs webs = new RegisterConfig4Webs { SiteUrl = DemoSite, WebNames = new List<string> { "nowhere" }, AssemblyName = ReceiverAssembly, Classname = ReceiverClass };
            Assert.Equal("The nowhere webname doesn't exist, so it can't to be registered.", register.register4Webs(webs));
            webs.WebNames = new List<string> { "team" };
            register.register4Webs(webs);
            Assert.Equal(6, new SPSite(DemoSite).OpenWeb("team").EventReceivers.Count);
            register.unRegister4Webs(webs);
            Assert.Equal(0, new SPSite(DemoSite).OpenWeb("team").EventReceivers.Count);

            RegisterConfigBase site = new RegisterConfigBase { SiteUrl = DemoSite, AssemblyName = ReceiverAssembly, Classname = ReceiverClass };
            Assert.Equal("Registering Site EventReceiver is Ok", register.register4Site(site));
            Assert.Equal(2, new SPSite(DemoSite).EventReceivers.Count);
            Assert.Equal("Cancel Site EventReceiver is Ok.", register.unRegister4Site(site));
            Assert.Equal(0, new SPSite(DemoSite).EventReceivers.Count);

            // The web-scoped content type registration includes "Unknown", yet still reports
            // success. Only the existing Task type gets a receiver.
            RegisterConfig4ContentTypes webScope = new RegisterConfig4ContentTypes
            {
                SiteUrl = DemoSite, WebName = "", BWebScope = true, ContentTypeList = new List<string> { "Task", "Unknown" },
                AssemblyName = ReceiverAssembly, Classname = ReceiverClass, EventTypeList = new List<string> { "ItemAdded" }
            };
            // The list-scoped registration has no EventTypeList, and the test expects seven
            // receivers on the list's Task content type.
            RegisterConfig4ContentTypes listScope = new RegisterConfig4ContentTypes
            {
                SiteUrl = DemoSite, WebName = "", ListName = "Tasks", ContentTypeList = new List<string> { "Task" }, AssemblyName = ReceiverAssembly, Classname = ReceiverClass
            };
            Assert.Equal("Registering EventReceiver is Ok", register.register4ContentTypes(webScope));
            Assert.Equal("Registering EventReceiver is Ok", register.register4ContentTypes(listScope));
            SPWeb demo = new SPSite(DemoSite).RootWeb;
            Assert.Equal(1, demo.ContentTypes["Task"].EventReceivers.Count);
            Assert.Equal(7, demo.Lists["Tasks"].ContentTypes["Task"].EventReceivers.Count);

            Assert.Equal("Cancel EventReceiver is Ok.", register.unRegister4ContentTypes(webScope));
            Assert.Equal("Cancel EventReceiver is Ok.", register.unRegister4ContentTypes(listScope));
            demo = new SPSite(DemoSite).RootWeb;
            Assert.Empty(demo.ContentTypes["Task"].EventReceivers.Cast<SPEventReceiverDefinition>().Concat(demo.Lists["Tasks"].ContentTypes["Task"].EventReceivers.Cast<SPEventReceiverDefinition>()));
        }

        [Fact]
        public void Purge_removes_configurations_destinations_http_keys_and_the_tools_receivers()
        {
            // Both site collections get root settings, so the purge is checked across more than
            // one site collection.
            ems.AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
            ems.AddEMSServerConfigInfo4RootWeb(RootSite, NonJndiConfig());
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA, "refresh", "Queue");
            http.AddHTTPDestinationName4List(DemoSite, false, "/", "Products", "ItemAdded", HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER, new HttpConfig { ServerUrl = "http://localhost:1/a" });
            register.register4Lists(ListRegistration("ItemAdded", "ItemDeleting"));

            Assert.Equal("Success", new PurgeBWConfigurationToolDataService().PurgeAllBWConfigurationToolData());

            Assert.Null(ems.GetEMSServerConfigInfoByKey4RootWeb(DemoSite));
            Assert.Null(ems.GetEMSServerConfigInfoByKey4RootWeb(RootSite));
            SPList products = DemoList("Products");
            Assert.Equal(0, products.EventReceivers.Count);
            // An empty property bag shows that the HTTP destination entries and their Count key
            // are removed, not just zeroed.
            Assert.Empty(products.RootFolder.Properties.Keys);
        }

        [Fact]
        public void Configurations_round_trip_through_XML_and_the_log_form_hides_passwords()
        {
            EMSConfig emsConfig = JndiConfig();
            emsConfig.UsedSSL = true;
            emsConfig.SSLPassword = "ssl-secret";
            string key = EMSServerConfigManagement.GlobalSecurityKey;
            // Serializing and restoring with the same global key must give back the JNDI and SSL
            // flags and both clear passwords.
            EMSConfig emsRead = EMSConfig.RestoreEMSConfigByXML(emsConfig.SerializeToXMLstring(key), key);
            Assert.True(emsRead.UsedJNDI && emsRead.UsedSSL);
            Assert.Equal(new[] { "secret", "ssl-secret" }, new[] { emsRead.JNDIPassword, emsRead.SSLPassword });
            // The log form must contain no password text. "secret" matches both the JNDI and SSL
            // passwords.
            Assert.DoesNotContain("secret", emsConfig.SerializeToXMLstringForLog());

            HttpConfig httpConfig = new HttpConfig { ServerUrl = "https://localhost/bw", UseSsl = true, Password = "pw-secret", CertificatePassword = "cert-secret", Retries = 3 };
            HttpConfig httpRead = HttpConfig.RestoreHttpConfigByXML(httpConfig.SerializeToXMLstring(key), key);
            Assert.True(httpRead.UseSsl);
            Assert.Equal(new[] { "pw-secret", "cert-secret" }, new[] { httpRead.Password, httpRead.CertificatePassword });
            Assert.DoesNotContain("secret", httpConfig.SerializeToXMLstringForLog());
        }
    }
}
