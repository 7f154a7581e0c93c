/*
 * Fires SharePoint item events on the demo Products list and checks what the registered receiver
 * publishes. The constructor gives every test the root EMS settings and the tool's receivers for
 * four item events. Each test then adds its own destinations, EMS topic or queue or an HTTP
 * listener, before changing items. Messages are observed through the in-process EMS server's
 * Received list or its Receive method with a timeout. The tests check the XML body, the message
 * properties, the order of delete events, and escaping of item text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using Microsoft.SharePoint;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using TIBCO.EMS.Wire;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    /// <summary>The tool's configuration and registration, then items changed as SharePointHost item does.</summary>
    public class EventHandlerTests : EmsTest
    {
        private readonly EMSServerConfigManagement ems = new EMSServerConfigManagement();

        /// <summary>
        /// Receivers are registered for every test, but no destination is. A test that adds none
        /// therefore checks that registered receivers stay silent.
        /// </summary>
        public EventHandlerTests()
        {
            ems.AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
            new RegisterEventHandleManager().register4Lists(ConfigurationTests.ListRegistration("ItemAdded", "ItemUpdated", "ItemDeleting", "ItemDeleted"));
        }

        private static SPListItem AddProduct(string title)
        {
            // Calling Update is what fires ItemAdded on the registered receiver.
            SPListItem item = DemoList("Products").Items.Add();
            item["Title"] = title;
            item["Quantity"] = 7;
            item.Update();
            return item;
        }

        [Fact]
        public void Adding_an_item_publishes_the_event_to_the_lists_topic()
        {
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "products.events", "Topic");
            SPListItem item = AddProduct("Cable & plug");

            // Single also asserts that exactly one message was published for one add.
            WireMessage message = Ems.Received.Single();
            Assert.Equal("topic products.events", message.DestinationKind + " " + message.DestinationName);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?> <SharePoint> <Event><EventType>ItemAdded</EventType>", message.Body);
            Assert.Contains("<CurrentUserName>SharePoint Administrator</CurrentUserName>", message.Body);
            Assert.Contains("<ListTitle>Products</ListTitle><ListId>" + item.ParentList.ID + "</ListId><ListItemId>4</ListItemId>", message.Body);
            // The display name is wrapped in CDATA, so the "&" needs no entity escaping.
            Assert.Contains("<ListItemDisplayName><![CDATA[Cable & plug]]></ListItemDisplayName>", message.Body);
            Assert.Contains("<Quantity>7</Quantity>", message.Body);
            // The same event data is also sent as message properties, with the item ID as a
            // string.
            Dictionary<string, object> properties = message.Properties.ToDictionary(p => p.Key, p => p.Value);
            Assert.Equal("EVENT_HANDLER", properties["NOTIFICATION_TYPE"]);
            Assert.Equal("ItemAdded", properties["EventType"]);
            Assert.Equal("Products", properties["ListTitle"]);
            Assert.Equal("4", properties["ListItemId"]);

            // a "]]>" in a value stays text of its element
            AddProduct("Lamp]]><Injected/><![CDATA[x");
            // This is the second add's message. Parsing it as XML proves the body is still well
            // formed.
            XDocument body = XDocument.Parse(Ems.Received[1].Body);
            Assert.Equal("Lamp]]><Injected/><![CDATA[x", body.Descendants("ListItemDisplayName").Single().Value);
            Assert.Empty(body.Descendants("Injected"));
        }

        [Fact]
        public void A_queue_destination_gets_the_event_and_deleting_sends_deleting_then_deleted()
        {
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "products.queue", "Queue");
            SPListItem item = AddProduct("Cable");
            Assert.Contains("<EventType>ItemAdded</EventType>", Ems.Receive("products.queue", TimeSpan.FromSeconds(5)).Body);

            DemoList("Products").GetItemById(item.ID).Delete();
            // Deleting yields two messages on the queue: ItemDeleting, which still has the item's
            // display name, then ItemDeleted, which has none.
            WireMessage deleting = Ems.Receive("products.queue", TimeSpan.FromSeconds(5));
            WireMessage deleted = Ems.Receive("products.queue", TimeSpan.FromSeconds(5));
            Assert.Contains("<EventType>ItemDeleting</EventType>", deleting.Body);
            Assert.Contains("<ListItemDisplayName>Cable</ListItemDisplayName>", deleting.Body);
            Assert.Contains("<EventType>ItemDeleted</EventType>", deleted.Body);
            Assert.DoesNotContain("ListItemDisplayName", deleted.Body);
        }

        [Fact]
        public void An_HTTP_listener_of_the_list_receives_the_same_body()
        {
            int port = FreePort();
            HttpListener listener = new HttpListener();
            // The listener thread serves a single request, so a second HTTP post would go
            // unanswered.
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            string body = null;
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.Close();
            }) { IsBackground = true };
            server.Start();
            try
            {
                new HttpConfigManagement().AddHTTPDestinationName4List(DemoSite, false, "/", "Products", "ItemAdded", HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER,
                    new HttpConfig { ServerUrl = "http://localhost:" + port + "/events" });
                ems.AddEMSDestinationName4List(DemoSite, false, "/", "Products", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "products.events", "Topic");
                AddProduct("Lamp");
                // Join returns false if no request arrived within 10 seconds.
                Assert.True(server.Join(TimeSpan.FromSeconds(10)));
                // The EMS topic is configured too, so the HTTP body can be compared with the
                // message the EMS path published for the same add.
                Assert.Equal(Ems.Received.Single().Body, body);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void A_list_with_no_destination_sends_nothing()
        {
            AddProduct("Desk");
            // The receivers from the constructor still run, but with no destination nothing
            // reaches the server.
            Assert.Empty(Ems.Received);
        }
    }
}
