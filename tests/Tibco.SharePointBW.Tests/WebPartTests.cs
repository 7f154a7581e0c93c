/*
 * Tests WebPartService and the RefreshData layouts page against the demo site and the test EMS
 * server. The constructor stores a non-JNDI EMS configuration for the demo site before each test,
 * so every destination lookup has a server. Tests register destinations and then either call the
 * service directly or drive the page through LayoutsPages.Process. The page is driven with a GET,
 * followed by a form POST that replays the hidden ASP.NET fields. Results are checked through list
 * item counts and the messages the test server received.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.SharePoint;
using SharePointHost;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.Webparts;
using TIBCO.EMS.Wire;
using Xunit;

namespace Tibco.SharePointBW.Tests
{
    public class WebPartTests : EmsTest
    {
        private readonly WebPartService service = new WebPartService();
        private readonly EMSServerConfigManagement ems = new EMSServerConfigManagement();

        /// <summary>
        /// xUnit runs this constructor before every test, each on a new instance.
        /// </summary>
        public WebPartTests()
        {
            ems.AddEMSServerConfigInfo4RootWeb(DemoSite, NonJndiConfig());
        }

        [Fact]
        public void BatchDeleteCurrentListItemData_empties_the_list_and_its_receivers_see_the_deletes()
        {
            // Sends event-handler notifications for Shared Documents on the root web "/" to the
            // "documents" queue.
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Shared Documents", EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER, "documents", "Queue");
            RegisterConfig4Lists registration = ConfigurationTests.ListRegistration("ItemDeleted");
            // Narrows the shared registration helper to Shared Documents only.
            registration.ListNames = new List<string> { "Shared Documents" };
            new RegisterEventHandleManager().register4Lists(registration);

            SPWeb web = new SPSite(DemoSite).RootWeb;
            // A real list gives true after its items are deleted; a null list gives false instead
            // of throwing.
            Assert.True(service.BatchDeleteCurrentListItemData(web, web.Lists["Shared Documents"]));
            Assert.False(service.BatchDeleteCurrentListItemData(web, null));

            // A new SPSite is opened so that the item count is read fresh after the deletes.
            Assert.Equal(0, new SPSite(DemoSite).RootWeb.Lists["Shared Documents"].ItemCount);
            // The registered ItemDeleted receiver publishes to the queue, and exactly two such
            // messages must have reached the test server.
            Assert.Equal(2, Ems.Received.Count(m => m.Body.Contains("<EventType>ItemDeleted</EventType>")));
        }

        [Fact]
        public void GetEMSDestinationConfig_gives_the_refresh_data_topic_or_queue_or_null()
        {
            SPWeb web = new SPSite(DemoSite).RootWeb;
            // With no refresh-data destination stored, the result is null.
            Assert.Null(service.GetEMSDestinationConfig(web, web.Lists["Tasks"]));

            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Tasks", EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA, "tasks.refresh", "Topic");
            EMSConfig topic = service.GetEMSDestinationConfig(web, new SPSite(DemoSite).RootWeb.Lists["Tasks"]);
            Assert.Equal(new[] { "Topic", "tasks.refresh" }, new[] { topic.ConnectFactoryType, topic.DestinationName });

            // Once both a topic and a queue are stored for Tasks, the queue is the one returned.
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Tasks", EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA, "tasks.queue", "Queue");
            EMSConfig queue = service.GetEMSDestinationConfig(web, new SPSite(DemoSite).RootWeb.Lists["Tasks"]);
            Assert.Equal(new[] { "Queue", "tasks.queue" }, new[] { queue.ConnectFactoryType, queue.DestinationName });
        }

        [Fact]
        public void GetHTTPDestinationConfig_finds_the_listeners_stored_by_HttpConfigManagement()
        {
            HttpConfigManagement http = new HttpConfigManagement();
            // Two listeners on the same list are both kept and come back in the order they were
            // added.
            http.AddHTTPDestinationName4List(DemoSite, false, "/", "Tasks", null, HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA, new HttpConfig { ServerUrl = "http://localhost:1/a" });
            http.AddHTTPDestinationName4List(DemoSite, false, "/", "Tasks", null, HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA, new HttpConfig { ServerUrl = "http://localhost:2/b" });
            SPWeb web = new SPSite(DemoSite).RootWeb;
            Assert.Equal(new[] { "http://localhost:1/a", "http://localhost:2/b" }, service.GetHTTPDestinationConfig(web, web.Lists["Tasks"]).Select(c => c.ServerUrl));
        }

        /// <summary>
        /// Returns the HTML-decoded value attribute of the element with the given name, with name
        /// written before value. For example, name="__VIEWSTATE" id="v" value="a&amp;amp;b" gives
        /// "a&amp;b". When nothing matches, the group value is an empty string.
        /// </summary>
        private static string Field(string html, string name)
        {
            return HttpUtility.HtmlDecode(Regex.Match(html, "name=\"" + Regex.Escape(name) + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void The_page_posts_the_button_empties_the_list_and_sends_the_refresh_message()
        {
            ems.AddEMSDestinationName4List(DemoSite, false, "/", "Tasks", EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA, "tasks.refresh", "Queue");
            Uri page = new Uri(DemoSite + "/_layouts/RefreshData.aspx?List=Tasks");
            // The Host header is taken from the page URI so the request resolves to the demo site.
            NameValueCollection headers = new NameValueCollection { { "Host", page.Authority } };
            string html = Encoding.UTF8.GetString(LayoutsPages.Process("GET", page, headers, null).Body);
            // The page renders two refresh buttons, one for each web part variant, and either one
            // can be posted.
            Assert.Contains("name=\"RefreshData2010$ctl00$btnRefreshData\"", html);
            Assert.Contains("name=\"RefreshData2016$btnRefreshData\"", html);

            // Replays the view state and event validation from the GET so the postback is
            // accepted. The 2016 button name is sent with its caption as value to mark which
            // button was pressed.
            string form = "__VIEWSTATE=" + HttpUtility.UrlEncode(Field(html, "__VIEWSTATE")) + "&__EVENTVALIDATION=" + HttpUtility.UrlEncode(Field(html, "__EVENTVALIDATION"))
                + "&" + HttpUtility.UrlEncode("RefreshData2016$btnRefreshData") + "=" + HttpUtility.UrlEncode("Refresh Data from External Application");
            headers["Content-Type"] = "application/x-www-form-urlencoded";
            PageResponse posted = LayoutsPages.Process("POST", page, headers, Encoding.UTF8.GetBytes(form));

            // A successful post answers with a 302 redirect after emptying the list.
            Assert.Equal(302, posted.Status);
            Assert.Equal(0, new SPSite(DemoSite).RootWeb.Lists["Tasks"].ItemCount);
            WireMessage message = Ems.Receive("tasks.refresh", TimeSpan.FromSeconds(10));
            // The body is split on the separator. Part 0 is the header keyword, part 1 the event
            // type, part 7 the list id and part 8 the list title.
            string[] parts = message.Body.Split(new[] { WebPartConstants.SPRefreshDataEMSMessageSplitStr }, StringSplitOptions.None);
            Assert.Equal(WebPartConstants.RefreshDataHeadKeyWords, parts[0]);
            Assert.Equal(WebPartConstants.EventTypeName, parts[1]);
            Assert.Equal(new SPSite(DemoSite).RootWeb.Lists["Tasks"].ID.ToString(), parts[7]);
            Assert.Equal("Tasks", parts[8]);
            // The message carries exactly one property, whose value is REFRESH_DATA.
            Assert.Equal("REFRESH_DATA", message.Properties.Single().Value);

            // Posts the same form with the 2010 button name instead, which sends a second refresh
            // message for the same list.
            LayoutsPages.Process("POST", page, headers, Encoding.UTF8.GetBytes(form.Replace(HttpUtility.UrlEncode("RefreshData2016$btnRefreshData"), HttpUtility.UrlEncode("RefreshData2010$ctl00$btnRefreshData"))));
            parts = Ems.Receive("tasks.refresh", TimeSpan.FromSeconds(10)).Body.Split(new[] { WebPartConstants.SPRefreshDataEMSMessageSplitStr }, StringSplitOptions.None);
            Assert.Equal("Tasks", parts[8]);
        }

        [Fact]
        public void The_page_disables_the_button_for_a_reader()
        {
            // SP_USER selects the user for the request. As a reader, the button is rendered
            // disabled.
            Environment.SetEnvironmentVariable("SP_USER", "SHAREPOINT\\reader");
            Uri page = new Uri(DemoSite + "/_layouts/RefreshData.aspx?List=Tasks");
            string html = Encoding.UTF8.GetString(LayoutsPages.Process("GET", page, new NameValueCollection { { "Host", page.Authority } }, null).Body);
            Assert.Contains("disabled=\"disabled\"", html);
            // The tooltip is expected HTML-encoded, with each apostrophe written as &#39;.
            Assert.Contains(WebPartConstants.RefreshDataButtonToolTips.Replace("'", "&#39;"), html);
        }
    }
}
