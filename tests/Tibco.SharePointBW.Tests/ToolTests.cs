/*
 * Tests the JMS management tool's services and Windows Forms dialogs against a live EMS server and
 * SharePoint farm, reached through members inherited from EmsTest (Ems, DemoSite, RootSite,
 * NonJndiConfig, Folder). Each test first writes configurations through EMSServerConfigManagement
 * or RegisterEventHandleManager. It then reads them back through ConfigureJMSInformationService,
 * SharePointWebListManagement or the controls of the forms. Dialog saves run by invoking the
 * private click handlers through reflection, without real UI events. After a save, the checks look
 * at both the stored data and the owning IndexForm that the dialog was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Tibco.SharePointBW.BWConfiguration.Management;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    /// <summary>The JMS Management Tool (003); the forms need a display (xvfb-run).</summary>
    public class ToolTests : EmsTest
    {
        /// <summary>
        /// xUnit builds a new class instance for each test method, so these service objects are
        /// never shared between tests.
        /// </summary>
        private readonly ConfigureJMSInformationService jmsInformation = new ConfigureJMSInformationService();
        private readonly SharePointWebListManagement webLists = new SharePointWebListManagement();

        [Fact]
        public void Connection_tests_answer_true_against_the_server_and_a_failure_text_otherwise()
        {
            // Connection tests report success as the string "true", not as a bool. Both the
            // non-JNDI and the JNDI paths are checked.
            Assert.Equal("true", jmsInformation.TestJMSConnection4NonJNDI(NonJndiConfig()));
            Assert.Equal("true", jmsInformation.TestJMSConnection4JNDI(JndiConfig()));

            // Stopping the server makes the same calls return text that starts with "failed". This
            // comes last because nothing after it in this test needs the server.
            Ems.Stop();
            Assert.StartsWith("failed", jmsInformation.TestJMSConnection4NonJNDI(NonJndiConfig()));
            Assert.StartsWith("failed", jmsInformation.TestJMSConnection4JNDI(JndiConfig()));
        }

        [Fact]
        public void Existing_configurations_are_found_by_site_collection_and_by_web_application()
        {
            // Single also asserts that the local farm holds exactly one web application. Its GUID
            // string is the key for the per-application lookup.
            string webApplication = webLists.GetAllWebApplications4LocalFarm().Single().WebApplicationGUID;
            Assert.False(jmsInformation.IsExistedEMSServerConfigInfoByKey4RootWeb(DemoSite));
            Assert.False(jmsInformation.IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(webApplication));

            // A configuration on the demo site collection alone is found by site but not by web
            // application. The by-application lookup only turns true once the root site collection
            // also has one.
            new EMSServerConfigManagement().AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
            Assert.True(jmsInformation.IsExistedEMSServerConfigInfoByKey4RootWeb(DemoSite));
            Assert.False(jmsInformation.IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(webApplication));

            new EMSServerConfigManagement().AddEMSServerConfigInfo4RootWeb(RootSite, NonJndiConfig());
            Assert.True(jmsInformation.IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(webApplication));
            // A key that is not a GUID gives false instead of an exception.
            Assert.False(jmsInformation.IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication("not a guid"));
        }

        [Fact]
        public void Web_applications_webs_lists_and_operations_are_read_from_the_farm()
        {
            // One configuration is stored first so that WebSiteWithEMSConfigs has exactly one
            // entry to inspect.
            new EMSServerConfigManagement().AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
            WebApplicationsVO application = webLists.GetAllWebApplications4LocalFarm().Single();
            Assert.Equal("SharePoint - 8080", application.WebApplicationName);
            // Site names take the form "url - title", with the root site listed before the demo
            // site.
            Assert.Equal(new[] { RootSite + " - Home", DemoSite + " - Demo" }, application.WebSites.Select(s => s.name));
            Assert.Equal(DemoSite, application.WebSiteWithEMSConfigs.Single().StrItemVOSiteCollection.id);
            // Only the port of the stored provider URL is compared, which ties it to the port the
            // test server listens on.
            Assert.Equal(Ems.Port.ToString(), new Uri(application.WebSiteWithEMSConfigs.Single().EmsConfig.ProviderURL).Port.ToString());

            // Passing true adds the root web "/" before the subwebs; passing false returns only
            // the subwebs.
            Assert.Equal(new[] { "/", "/team" }, webLists.GetWebNames(DemoSite, true).Select(w => w.name));
            Assert.Equal(new[] { "/team" }, webLists.GetWebNames(DemoSite, false).Select(w => w.name));

            SPWeb demo = new SPSite(DemoSite).RootWeb;
            // The demo root web has six lists. Each name joins a category and a list title with
            // three dashes.
            List<StrItemVO> listNames = webLists.GetListNamesByWebID(DemoSite, demo.ID);
            Assert.Equal(6, listNames.Count);
            Assert.Contains(listNames, l => l.name == "Picture Libraries---Pictures");

            // Registers ItemAdded and ItemDeleted handlers, using the registration helper from
            // ConfigurationTests.
            new RegisterEventHandleManager().register4Lists(ConfigurationTests.ListRegistration("ItemAdded", "ItemDeleted"));
            string products = demo.Lists["Products"].ID.ToString();
            // Each row is web, list title, comma-joined registered operations and list id. A row
            // appears when a requested operation is registered, and it then lists every registered
            // operation, so ItemUpdated yields nothing.
            Assert.Equal(new[] { "/", "Products", "ItemAdded,ItemDeleted", products },
                webLists.GetListOperationNames(DemoSite, demo.ID.ToString(), products, new List<string> { "ItemAdded" }).Single());
            Assert.Empty(webLists.GetListOperationNames(DemoSite, demo.ID.ToString(), products, new List<string> { "ItemUpdated" }));
        }

        /// <summary>
        /// Calls a private instance handler by name with a null sender and EventArgs.Empty, so
        /// handlers must not depend on the sender. A misspelled name makes GetMethod return null
        /// and the Invoke call throw.
        /// </summary>
        private static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void The_configuration_dialog_stores_the_configuration_and_refreshes_the_main_window()
        {
            // The IndexForm is passed as owner so that the save can refresh its configuration
            // list, which is checked further down.
            IndexForm index = new IndexForm();
            MaintainEMSConfigurationForm dialog = new MaintainEMSConfigurationForm(index, webLists.GetAllWebApplications4LocalFarm());
            ComboBox webApplication = (ComboBox)dialog.Controls["cmbWebApplication"];
            webApplication.SelectedIndex = 1;
            ComboBox siteCollection = (ComboBox)dialog.Controls["cmbSiteCollection"];
            // The site collection is picked by matching the StrItemVO id rather than by position
            // in the list.
            siteCollection.SelectedItem = siteCollection.Items.Cast<StrItemVO>().Single(s => s.id == DemoSite);
            dialog.Controls["txtProviderURL"].Text = NonJndiConfig().ProviderURL;
            dialog.Controls["txtEMSUserName"].Text = "admin";
            dialog.Controls["txtEMSPassword"].Text = "secret";

            Click(dialog, "btnSave_Click");

            EMSConfig stored = new EMSServerConfigManagement().GetEMSServerConfigInfoByKey4RootWeb(DemoSite);
            Assert.Equal(NonJndiConfig().ProviderURL, stored.ProviderURL);
            // The password is stored as typed, but the next checks make sure the main window's row
            // never shows it.
            Assert.Equal("secret", stored.EMSPassword);
            Assert.False(stored.UsedJNDI);
            Assert.Equal(1, ((ListView)index.Controls.Find("lsViewNotificationEMSConfig", true).Single()).Items.Count);
            // A separate MainForm is filled explicitly through ListEMSConfigInformation, so its
            // list reflects the stored data.
            MainForm main = new MainForm();
            main.ListEMSConfigInformation();
            ListViewItem row = ((ListView)main.Controls.Find("lsViewNotificationEMSConfig", true).Single()).Items.Cast<ListViewItem>().Single();
            Assert.DoesNotContain(row.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "secret");

            EMSConfigurationInfoVO info = new EMSConfigurationInfoVO { WebApplicationGUID = "x", WebApplicationName = "SharePoint - 8080", SiteCollectionItemVO = new StrItemVO(DemoSite, DemoSite), EmsConfig = stored };
            // The third argument opens the dialog in modify mode, where the fields are prefilled
            // from the given info object.
            MaintainEMSConfigurationForm modify = new MaintainEMSConfigurationForm(index, info, true);
            Assert.Equal("admin", modify.Controls["txtEMSUserName"].Text);
            modify.Controls["txtEMSUserName"].Text = "operator";
            Click(modify, "btnSave_Click");
            // Saving in modify mode overwrites the entry for the same site collection instead of
            // adding a second one.
            Assert.Equal("operator", new EMSServerConfigManagement().GetEMSServerConfigInfoByKey4RootWeb(DemoSite).EMSUserName);
        }

        [Fact]
        public void The_destination_and_event_handler_tabs_open_with_a_configuration_ticked()
        {
            new EMSServerConfigManagement().AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
            IndexForm index = new IndexForm();
            index.Show();
            // The window is closed in finally so that a failed assertion does not leave it open
            // for later tests.
            try
            {
                ((ListView)index.Controls.Find("lsViewNotificationEMSConfig", true).Single()).Items[0].Checked = true;
                TabControl tabs = (TabControl)index.Controls.Find("tabCntrl", true).Single();
                // Both tabs are visited in order, so both of them populate their combo boxes.
                tabs.SelectedTab = (TabPage)index.Controls.Find("tpJMSDestination", true).Single();
                tabs.SelectedTab = (TabPage)index.Controls.Find("tpRegisterEventHandler", true).Single();
                Assert.Equal("tpRegisterEventHandler", tabs.SelectedTab.Name);
                Assert.NotEmpty(((ComboBox)index.Controls.Find("cmbJMSConnectionFactoryType", true).Single()).Items);
                Assert.NotEmpty(((ComboBox)index.Controls.Find("cmbWebnames4JMSDes", true).Single()).Items);
                Assert.NotEmpty(((ComboBox)index.Controls.Find("cmbWebName4EventBinding", true).Single()).Items);
                // Every log file under Folder is scanned for ERROR entries. This catches
                // exceptions that the tab loading logs instead of throwing.
                Assert.DoesNotContain(Directory.GetFiles(Folder, "*.log", SearchOption.AllDirectories), log => File.ReadAllText(log).Contains("[" + LogLevel.ERROR + "]"));
            }
            finally
            {
                index.Close();
            }
        }

        [Fact]
        public void The_destination_dialog_stores_the_name_for_one_list_or_all_lists_of_the_web()
        {
            SPWeb demo = new SPSite(DemoSite).RootWeb;
            // SELECTED_ALL as the ListGUID asks the dialog to store the destination for every list
            // of the web.
            JMSDestinationVO destination = new JMSDestinationVO
            {
                RootWeb = DemoSite, WebGUID = demo.ID.ToString(), ListGUID = ConstantsBWConfiguration.SELECTED_ALL,
                NotificationTypeID = EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, ConnectionFactoryType = "Queue"
            };
            MaintainEMSDestinationNameForm dialog = new MaintainEMSDestinationNameForm(new IndexForm(), destination, ConstantsBWConfiguration.OPERATION_TYPE_ADD);
            dialog.Controls["txtDestinationName"].Text = "all.events";
            Click(dialog, "btnSave_Click");
            EMSServerConfigManagement ems = new EMSServerConfigManagement();
            // That one save wrote an entry for each of the six lists of the demo root web.
            Assert.Equal(6, ems.GetEMSDestinationNameByWeb(DemoSite, true, demo.ID.ToString(), EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "Queue").Count);

            // Update mode targets a single list. DestinationName prefills the text box, as the
            // next assertion confirms.
            destination.ListGUID = demo.Lists["Tasks"].ID.ToString();
            destination.DestinationName = "all.events";
            MaintainEMSDestinationNameForm modify = new MaintainEMSDestinationNameForm(new IndexForm(), destination, ConstantsBWConfiguration.OPERATION_TYPE_UPDATE);
            Assert.Equal("all.events", modify.Controls["txtDestinationName"].Text);
            modify.Controls["txtDestinationName"].Text = "tasks.events";
            Click(modify, "btnSave_Click");
            // Only the Tasks entry changes to the new name.
            Assert.Equal("tasks.events", ems.GetEMSDestinationNameByKey4List(DemoSite, true, demo.ID.ToString(), destination.ListGUID, EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "Queue"));
        }
    }
}
