/*
 * Tests the list-access service and the two message publishers. ListsManagement is checked for
 * visible lists, content types and fields, for the operations stored in a list's property bag, for
 * field schemas, and for a site data query run against an HttpContext built by hand.
 * PublishEmsMessageService is checked with direct and JNDI connections to the in-process EMS
 * server, and with the server stopped. PublishHttpMessageService is checked against a local
 * HttpListener that records each request and answers with a status the test can change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Microsoft.SharePoint;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.ListAccess;
using TIBCO.EMS.Wire;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    public class ListsAndPublishingTests : EmsTest
    {
        private readonly ListsManagement lists = new ListsManagement();

        [Fact]
        public void GetListsByWebName_leaves_out_hidden_lists_content_types_and_fields()
        {
            SPTibcoList[] found = lists.GetListsByWebName(DemoSite, "");
            // Six visible lists out of the root web, with the hidden taxonomy list left out.
            Assert.Equal(6, found.Length);
            Assert.DoesNotContain(found, l => l.ListName == "TaxonomyHiddenList");
            Assert.Equal("Picture Libraries", found.Single(l => l.ListName == "Pictures").ListGroupName);
            Assert.Equal("Discussion Boards", found.Single(l => l.ListName == "Team Discussion").ListGroupName);
            Assert.Equal("Surveys", found.Single(l => l.ListName == "Customer Survey").ListGroupName);

            SPTibcoContentType item = found.Single(l => l.ListName == "Products").ContentTypes.Single();
            Assert.Equal("Item", item.ContentTypeName);
            Assert.Contains(item.Fields, f => f.FieldName == "Quantity" && f.FieldType == "Integer");
            // Hidden fields such as ContentTypeId are left out of the content type's fields.
            Assert.DoesNotContain(item.Fields, f => f.FieldName == "ContentTypeId");
            Assert.Equal("Team Contacts", lists.GetListsByWebName(DemoSite, "team").Single().ListName);
        }

        [Fact]
        public void StoreEventOperationsToListProp_joins_the_operations_on_the_list()
        {
            Assert.True(lists.StoreEventOperationsToListProp(DemoSite, "", null, "Tasks", new[] { "ItemAdded", "ItemDeleted" }));
            // The event names are joined with "@@##" and stored in the list's root-folder
            // properties.
            Assert.Equal("ItemAdded@@##ItemDeleted", DemoList("Tasks").RootFolder.Properties[ListsManagement.IdentifyListConfig]);
            // A missing list and an unreachable site both give false.
            Assert.False(lists.StoreEventOperationsToListProp(DemoSite, "", null, "No such list", new[] { "ItemAdded" }));
            Assert.False(lists.StoreEventOperationsToListProp("http://localhost:9999/no-such-site", "", null, "Tasks", new[] { "ItemAdded" }));
        }

        [Fact]
        public void GetListFieldsSchema_maps_the_types_and_gives_hidden_fields_on_request()
        {
            string id = DemoList("Products").ID.ToString();
            List<SPListField> visible = lists.GetListFieldsSchema(DemoSite, "", id, null, false);
            // The eight visible Products fields come back in order, with their types mapped to
            // these names.
            Assert.Equal(new[] { "String", "String", "Byte", "Integer", "Double", "DateTime", "Boolean", "String" }, visible.Select(f => f.FieldType));
            Assert.Equal("Due Date", visible.Single(f => f.FieldName == "DueDate").FiledDisplayName);
            // With the last argument true, hidden fields are included, and the list can be given
            // by title instead of ID.
            Assert.Contains(lists.GetListFieldsSchema(DemoSite, "", null, "Products", true), f => f.FieldName == "ContentTypeId");
            Assert.Null(lists.GetListFieldsSchema(null, "", id, null, false));
        }

        [Fact]
        public void QuerySiteData_runs_on_the_context_web()
        {
            // QuerySiteData works from the current context, so the test builds an HttpContext for
            // the service URL.
            HttpContext.Current = new HttpContext(new HttpRequest("", DemoSite + "/_vti_bin/ListsManagement.svc", ""), new HttpResponse(TextWriter.Null));
            try
            {
                // The SPContext is stored under the item key "DefaultSPContext" so that
                // QuerySiteData runs on the demo root web. The finally block resets
                // HttpContext.Current so later tests do not see it.
                HttpContext.Current.Items["DefaultSPContext"] = SPContext.GetContext(HttpContext.Current, 0, Guid.Empty, new SPSite(DemoSite).RootWeb);
                string xml = lists.QuerySiteData(new SiteDataQuery
                {
                    Lists = "<Lists ServerTemplate=\"100\" />", ViewFields = "<FieldRef Name=\"Title\" /><FieldRef Name=\"Quantity\" />",
                    Query = "<Where><Eq><FieldRef Name=\"Title\" /><Value Type=\"Text\">Mouse</Value></Eq></Where>", RowLimit = 10
                });
                Assert.Contains("<Title>Mouse</Title>", xml);
                Assert.Contains("<Quantity>30</Quantity>", xml);
                Assert.DoesNotContain("Keyboard", xml);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        private static Dictionary<string, object> Properties()
        {
            // The properties mix a string, an int, a bool and a null, to check how each type is
            // carried.
            return new Dictionary<string, object> { { "NOTIFICATION_TYPE", "EVENT_HANDLER" }, { "Count", 3 }, { "Flag", true }, { "Missing", null } };
        }

        [Fact]
        public void Non_JNDI_topic_and_queue_messages_arrive_with_their_properties()
        {
            EMSConfig config = NonJndiConfig();
            config.ConnectFactoryType = "Topic";
            config.DestinationName = "sharepoint.events";
            Assert.Equal("Success", new PublishEmsMessageService(config).PublishJMSMessage("<Event/>", Properties()));
            WireMessage topic = Ems.Received.Single();
            // The null property arrives as an empty value.
            Assert.Equal("topic sharepoint.events properties={NOTIFICATION_TYPE=EVENT_HANDLER, Count=3, Flag=True, Missing=} body=<Event/>", topic.ToString());
            // The int property keeps its type rather than being turned into a string.
            Assert.IsType<int>(topic.Properties[1].Value);

            config.ConnectFactoryType = "Queue";
            config.DestinationName = "orders";
            // This overload publishes with no properties.
            Assert.Equal("Success", new PublishEmsMessageService(config).PublishJMSMessage("<Order/>"));
            Assert.Equal("<Order/>", Ems.Receive("orders", TimeSpan.FromSeconds(5)).Body);
        }

        [Fact]
        public void JNDI_messages_use_the_looked_up_factory_and_static_or_dynamic_destinations()
        {
            EMSConfig config = JndiConfig();
            config.ConnectFactoryType = "Topic";
            config.DestinationName = "sharepoint.events";
            Assert.Equal("Success", new PublishEmsMessageService(config).PublishJMSMessage("jndi topic", Properties()));

            config.ConnectFactoryType = "Queue";
            // The queue name is not bound in JNDI, yet the publish succeeds and the message lands
            // on that queue.
            config.DestinationName = "not.in.jndi";
            Assert.Equal("Success", new PublishEmsMessageService(config).PublishJMSMessage("jndi queue"));
            Assert.Equal("jndi queue", Ems.Receive("not.in.jndi", TimeSpan.FromSeconds(5)).Body);
            Assert.Equal("topic sharepoint.events", Ems.Received[0].DestinationKind + " " + Ems.Received[0].DestinationName);

            // A factory name that JNDI cannot find makes the publish return a result starting with
            // "Failed:" rather than throw.
            config.JNDITopicConnectionFactory = "NoSuchFactory";
            config.ConnectFactoryType = "Topic";
            Assert.StartsWith("Failed:", new PublishEmsMessageService(config).PublishJMSMessage("lost"));
        }

        [Fact]
        public void A_server_that_does_not_answer_gives_the_failed_result()
        {
            EMSConfig config = NonJndiConfig();
            // The config is built while the server is running, so it keeps the port number, then
            // the server is stopped.
            Ems.Stop();
            config.ConnectFactoryType = "Queue";
            config.DestinationName = "orders";
            Assert.StartsWith("Failed:", new PublishEmsMessageService(config).PublishJMSMessage("lost"));
        }

        [Fact]
        public void HTTP_messages_are_posted_with_basic_authorization_and_retried_on_errors()
        {
            int port = FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            List<string> requests = new List<string>();
            int status = 200;
            // The loop serves requests until the listener is stopped, which makes GetContext throw
            // and ends the thread through the empty catch.
            Thread server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        {
                            requests.Add(context.Request.HttpMethod + " " + context.Request.Headers["Authorization"] + " " + reader.ReadToEnd());
                        }
                        context.Response.StatusCode = status;
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            server.Start();
            try
            {
                HttpConfig config = new HttpConfig { ServerUrl = "http://localhost:" + port + "/bw", UserName = "bw", Password = "pw", Retries = 2 };
                Assert.Equal("Success", new PublishHttpMessageService(config).PublishHttpMessage("<Event/>", null));
                // The Authorization header is "BASIC " followed by the Base64 of user and password
                // joined by a colon.
                Assert.Equal("POST BASIC " + Convert.ToBase64String(Encoding.UTF8.GetBytes("bw:pw")) + " <Event/>", requests.Single());

                status = 500;
                requests.Clear();
                Assert.StartsWith("Failed:", new PublishHttpMessageService(config).PublishHttpMessage("<Event/>", null));
                // Retries = 2 with a 500 answer gives three posts in all: the first try plus two
                // retries, before the result "Failed:".
                Assert.Equal(3, requests.Count);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
