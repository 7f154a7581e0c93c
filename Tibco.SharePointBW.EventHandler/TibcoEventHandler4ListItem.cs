/*
 * Turns a SharePoint list-item event (added, updated, deleting, deleted) into an XML message and
 * publishes it to an EMS destination and to HTTP endpoints. Each override logs and passes control
 * to HandleWithListItemEvent, which calls SendEventHandlerMessageToEMS. That method reads the EMS
 * settings from the site's root web properties and the HTTP settings from the list's root-folder
 * properties. It then gathers the event fields through GetEventMessage and ParseListItemAsXML, and
 * GenerateXMLByDictionary turns them into one body sent to each target. Exceptions raised while
 * building or sending the message are caught and logged, not passed back to SharePoint.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections;


using Microsoft.SharePoint;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.Constants;

namespace Tibco.SharePointBW.EventHandler
{
    /// <summary>
    /// SharePoint creates the receiver and calls the overrides below. All fields are static
    /// strings, so no state is kept between events.
    /// </summary>
    public class TibcoEventHandler4ListItem : SPItemEventReceiver
    {
        /// <summary>
        /// The XML Header for publishing message.
        /// </summary>
        private static string xmlHead = "<?xml version=\"1.0\" encoding=\"utf-8\"?> <SharePoint> <Event>";
        /// <summary>
        /// Closes the Event and SharePoint elements that xmlHead opens. GenerateXMLByDictionary
        /// puts every field between the two, so they must stay a matching pair.
        /// </summary>
        private static string xmlTail = "</Event> </SharePoint>";

        public TibcoEventHandler4ListItem() { }

        /// <summary>
        /// Operation Types of List
        /// </summary>
        private static string EVENT_OP_ADDED = "Added";
        private static string EVENT_OP_UPDATED = "Updated";
        private static string EVENT_OP_DELETED = "Deleted";
        /// <summary>
        /// These values only label log lines and the op_code argument. The EventType element in the
        /// published message comes from properties.EventType instead.
        /// </summary>
        private static string EVENT_OP_DELETING = "Deleting";

        /// <summary>
        /// XSD defined data types
        /// </summary>
        private static string XSD_EVENT_TYPE = "EventType";
        private static string XSD_TRIGGER_DATE_TIME = "TriggerDateTime";
        private static string XSD_CURRENT_USER_ID = "CurrentUserId";
        private static string XSD_CURRENT_USER_NAME = "CurrentUserName";
        private static string XSD_WEB_SITE_ID = "WebSiteID";
        private static string XSD_WEB_SITE_URL = "WebSiteURL";
        private static string XSD_LIST_TITLE = "ListTitle";
        private static string XSD_LIST_ID = "ListId";
        private static string XSD_LISTITEM_ID = "ListItemId";
        private static string XSD_LISTITEM_DISPLAYNAME = "ListItemDisplayName";
        /// <summary>
        /// Each name is both a key in the Hashtable from GetEventMessage and an element name in the
        /// XML body. Four of them are also property names in the message header. Renaming one
        /// changes the published format.
        /// </summary>
        private static string XSD_LISTITEM_DATA = "ListItemData";



        /// <summary>
        /// Escape the XML for publishing the message.
        /// </summary>
        public static string xmlEscapeHead = "<![CDATA[";
        /// <summary>
        /// Public because other receivers use the same CDATA delimiters.
        /// </summary>
        public static string xmlEscapeTail = "]]>";

        /// <summary>
        /// If contain the special charater and then using the <![CDATA[ to parse it. It will be used in the feature 
        /// Receiver, Event Handler etc.
        /// </summary>
        private String EscapeXMLSpecialCharacters(String strSource)
        {
            // A null value becomes "", which gives an empty element in the message.
            if (strSource == null)
            {
                return "";
            }
            // A value that is blank after trimming is returned untouched, so "   " stays "   ".
            if (String.Compare("", strSource.Trim()) == 0)
            {
                return (strSource);
            }
            StringBuilder sb = new StringBuilder();
            bool isHaveSpecialCharacter = false;
            string[] specialCharacters;
            specialCharacters = new String[] { "&", "<", ">", "\'", "\"" };
            // The whole value is wrapped in one CDATA section when any listed character appears.
            // "A&B" becomes "<![CDATA[A&B]]>", and break stops it from being wrapped again for a
            // second special character.
            foreach (string specialC in specialCharacters)
            {
                if (strSource.IndexOf(specialC) >= 0)
                {
                    isHaveSpecialCharacter = true;
                    sb.Append(xmlEscapeHead);
                    // a "]]>" in the value is split over two CDATA sections, so it can't end the section
                    sb.Append(strSource.Replace(xmlEscapeTail, "]]" + xmlEscapeTail + xmlEscapeHead + ">"));
                    sb.Append(xmlEscapeTail);
                    break;
                }
            }
            if (isHaveSpecialCharacter)
            {
                return sb.ToString();
            }
            else
            {
                // A value with none of the five characters passes through unchanged, e.g. "Tasks".
                return strSource;
            }
        }

        //------------------for item method
        private EMSConfig GetEMSTopicConfig(SPWeb spWeb, SPList spList)
        {
            // Returns the site-wide EMS settings pointed at this list's destination, or null. A
            // missing root setting throws inside the try and ends in the catch with config still
            // null. A list with neither destination key returns null at the check below.
            EMSConfig config = null;
            try
            {
                // The settings are read from the site collection's root web, so every list in that
                // site collection shares one server setting and differs only in destination.
                SPWeb rootWeb = spWeb.Site.RootWeb;
                if (rootWeb != null && rootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                {
                    string emsConfigXml = (string)rootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY];
                    LogManagement.WriteLine("The EMS Configuration information on root web:" + emsConfigXml, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                    // The stored XML is turned back into an EMSConfig using the global security
                    // key held by EMSServerConfigManagement.
                    config = EMSConfig.RestoreEMSConfigByXML(emsConfigXml, EMSServerConfigManagement.GlobalSecurityKey);
                }
                if (config == null)
                {
                    LogManagement.WriteLine("The EMS Configuration can't be empty for root web!", LogLevel.ERROR, TibcoAppName.EVENT_HANDLER);
                    throw new Exception("The EMS Configuration can't be empty for root web!");
                } 
                else 
                {
                    string destName = null;
                    // If SPList contain the EMS_CONFIG_DESTINATION_NAME, used it. otherwise, Used default. 
                    if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC))
                    {
                        destName = (string)spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC];
                        config.DestinationName = destName;
                        config.ConnectFactoryType = WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC;
                    }
                    else if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE))
                    {
                        destName = (string)spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE];
                        config.DestinationName = destName;
                        config.ConnectFactoryType = WCFConstants.CONNECTION_FACTORY_TYPE_QUEUE;
                    }
                    // if the destination name is empty, then skip the execution
                    if (destName == null)
                    {
                        LogManagement.WriteLine("The destination name can't be empty  for root web!", LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and config is returned as it stands at the moment of
                // failure.
                LogManagement.WriteLine(ex.Message, LogLevel.WARNING, TibcoAppName.REFRESH_DATA_WEBPART);
            }
            return config;
        }

        /// <summary>
        /// Reads this list's HTTP targets for one event type. Key pattern: HTTP_CONFIG_KEY + "." +
        /// list title + "." + event name. With ".Count" added, that key gives N, and entries 1..N
        /// follow the same pattern with the index appended directly. For list "Tasks", ItemAdded
        /// and a count of 2, it reads keys ending "Tasks.ItemAdded1" and "Tasks.ItemAdded2". No
        /// count key gives an empty list.
        /// </summary>
        private List<HttpConfig> GetHTTPTopicConfig(SPWeb spWeb, SPList spList, Microsoft.SharePoint.SPEventReceiverType eventtype)
        {
            List<HttpConfig> configs = new List<HttpConfig>();
            try
            {
                SPWeb rootWeb = spWeb.Site.RootWeb;
                Hashtable props = spList.RootFolder.Properties;
                // Enum.GetName gives the member name, e.g. "ItemUpdated", so each event type has
                // its own targets. Because the list title is part of the key, retitling the list
                // no longer finds the stored entries.
                if (props.ContainsKey(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + Enum.GetName(eventtype.GetType(), eventtype)+".Count"))
                {
                    // A non-numeric count throws and lands in the catch. A count of 0 or below
                    // skips the loop.
                    int number = Convert.ToInt32(props[HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + Enum.GetName(eventtype.GetType(), eventtype)+".Count"]);
                    for (int i = 1; i <= number; i++)
                    {
                        // A missing indexed entry makes the lookup null and ToString throws. The
                        // catch then returns only the configs added before that index.
                        string httpConfigXml = props[HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + Enum.GetName(eventtype.GetType(), eventtype) + i].ToString();
                        LogManagement.WriteLine("The HTTP Configuration information on root web:" + httpConfigXml, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                        configs.Add(HttpConfig.RestoreHttpConfigByXML(httpConfigXml, HttpConfigManagement.GlobalSecurityKey));
                    }
                    
                }
                if (configs == null)
                {
                    LogManagement.WriteLine("The HTTP Configuration can't be empty for root web!", LogLevel.ERROR, TibcoAppName.EVENT_HANDLER);
                    throw new Exception("The HTTP Configuration can't be empty for root web!");
                }
                
            }
            catch (Exception ex)
            {
                // Errors are logged, and the list is returned with whatever entries were read up
                // to that point.
                LogManagement.WriteLine(ex.Message, LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
            }
            return configs;
        }

        /// <summary>
        /// Create the Message and publish to EMS' topic.
        /// </summary>
        private void SendEventHandlerMessageToEMS(SPItemEventProperties properties, string op_code)
        {
            // Builds the message once and sends it to the EMS destination, if one is set, and to
            // each distinct HTTP server. op_code only appears in the entry and exit log lines.
            LogManagement.WriteLine("Enter Item sendEventHandlerMessageToEMS method: The operation name:" + op_code, LogLevel.INFO, TibcoAppName.EVENT_HANDLER);
            try
            {
                EMSConfig emsConfig = null;
                List<HttpConfig> httpConfigs = null;

                SPWeb spWeb = properties.Web;
                SPSite spSite = spWeb.Site;
                SPList spList = properties.List;


                // Both lookups catch their own errors, so a bad setting for one transport does not
                // stop the other from being tried.
                emsConfig = GetEMSTopicConfig(spWeb, spList);
                httpConfigs = GetHTTPTopicConfig(spWeb, spList, properties.EventType);


                if (emsConfig == null && httpConfigs == null)
                {
                    LogManagement.WriteLine("The EMS/HTTP Configuration can't be empty for event handler!", LogLevel.ERROR, TibcoAppName.EVENT_HANDLER);
                    return;
                }

                // The Hashtable may be partly filled: GetEventMessage keeps the fields added
                // before any failure.
                Hashtable dataMsg = GetEventMessage(properties, spSite);
                // Publish Message to EMS Topic. 
                List<string> orderNames = new List<string>() { XSD_EVENT_TYPE,XSD_TRIGGER_DATE_TIME, XSD_CURRENT_USER_ID, XSD_CURRENT_USER_NAME, XSD_WEB_SITE_ID, XSD_WEB_SITE_URL, XSD_LIST_TITLE, XSD_LIST_ID, XSD_LISTITEM_ID, XSD_LISTITEM_DISPLAYNAME, XSD_LISTITEM_DATA };

                string messageBody = GenerateXMLByDictionary(dataMsg, orderNames);
                // The header map has a fixed NOTIFICATION_TYPE plus four values copied from
                // dataMsg, so they match the body. Dictionary.Add would throw on a repeated name,
                // but these five names are distinct.
                IDictionary<string, Object> propertyMap = new Dictionary<string, Object>(); 
                propertyMap.Add("NOTIFICATION_TYPE", "EVENT_HANDLER");
                propertyMap.Add(XSD_EVENT_TYPE, dataMsg[XSD_EVENT_TYPE]);
                propertyMap.Add(XSD_LIST_TITLE, dataMsg[XSD_LIST_TITLE]);
                propertyMap.Add(XSD_LIST_ID, dataMsg[XSD_LIST_ID]);
                propertyMap.Add(XSD_LISTITEM_ID, dataMsg[XSD_LISTITEM_ID]);

                if (emsConfig != null)
                {
                    PublishEmsMessageService publishService  = new PublishEmsMessageService(emsConfig);
                    publishService.PublishJMSMessage(messageBody, propertyMap);
                }
                // Targets are de-duplicated by ServerUrl. If two configs share a URL, only the
                // first publishes, and any other settings in the second are ignored.
                List<string> hosts = new List<string>();
                if (httpConfigs != null)
                {
                    foreach (HttpConfig httpConfig in httpConfigs)
                    {
                        if (!hosts.Contains(httpConfig.ServerUrl))
                        {
                            PublishHttpMessageService publishService = new PublishHttpMessageService(httpConfig);
                            publishService.PublishHttpMessage(messageBody, propertyMap);
                            hosts.Add(httpConfig.ServerUrl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // EMS and HTTP sends share this try, so an exception from the EMS publish also
                // skips every HTTP send for this event.
                LogManagement.WriteLine("The program executed sendEventHandlerMessageToEMS throws:" + ex.Message, LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
            }
            LogManagement.WriteLine("Exit Item sendEventHandlerMessageToEMS method: The operation name:" + op_code, LogLevel.INFO, TibcoAppName.EVENT_HANDLER);
        }

        private Hashtable GetEventMessage(SPItemEventProperties properties, SPSite spSite)
        {
            // Every value is stored as a string, which GenerateXMLByDictionary relies on when it
            // casts. Text that may contain markup is escaped here, while ids go in through
            // ToString.
            Hashtable hashTable = new Hashtable();
            try
            {
                
                hashTable.Add(XSD_EVENT_TYPE, properties.EventType.ToString());
                // Uses server local time, formatted by the current culture.
                hashTable.Add(XSD_TRIGGER_DATE_TIME, DateTime.Now.ToString());
                // If CurrentUser is null this line throws. The outer catch then returns a table
                // holding only EventType and TriggerDateTime.
                hashTable.Add(XSD_CURRENT_USER_ID, properties.Web.CurrentUser.ID.ToString());
                hashTable.Add(XSD_CURRENT_USER_NAME, EscapeXMLSpecialCharacters(properties.Web.CurrentUser.Name));
                hashTable.Add(XSD_WEB_SITE_ID, spSite.ID.ToString());
                hashTable.Add(XSD_WEB_SITE_URL, EscapeXMLSpecialCharacters(spSite.Url));
                hashTable.Add(XSD_LIST_TITLE, EscapeXMLSpecialCharacters(properties.ListTitle));
                hashTable.Add(XSD_LIST_ID, properties.ListId.ToString());
                hashTable.Add(XSD_LISTITEM_ID, properties.ListItemId.ToString());

                bool havingListItem = false;
                // When ListItem is null, the display name and item data are never added, and their
                // elements are left out of the message.
                if (properties.ListItem != null)
                {
                    // don't have clear, but always be there, though can't get data.

                    try
                    {
                        // The flag is set before any reads, so it shows that ListItem existed even
                        // if reading it fails. It only chooses which debug line is logged.
                        havingListItem = true;
                        SPListItem spListItem = properties.ListItem;
                        hashTable.Add(XSD_LISTITEM_DISPLAYNAME, EscapeXMLSpecialCharacters(spListItem.DisplayName));
                        LogManagement.WriteLine("spListItem.DisplayName" + spListItem.DisplayName, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                        // ParseListItemAsXML returns element markup whose values are already
                        // escaped, so it is stored without escaping again.
                        hashTable.Add(XSD_LISTITEM_DATA, ParseListItemAsXML(properties));
                    }
                    catch (Exception ex)
                    {
                        LogManagement.WriteLine("Generate ListItem Error:" + ex.Message, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                    }
                }

                if (havingListItem)
                {
                    LogManagement.WriteLine("The ListItem Property exsited for " + properties.EventType.ToString(), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                }
                else
                {
                    LogManagement.WriteLine("The ListItem Property didn't exsit for" + properties.EventType.ToString(), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine("The program executed getEventMessage throws:" + ex.Message, LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
            }
            return hashTable;
        }

        /// <summary>
        /// Build the SPListItem info as XML.
        /// </summary>
        private String ParseListItemAsXML(SPItemEventProperties properties)
        {
            // Produces a flat run of elements, one per visible field with a non-null value, named
            // by StaticName. A Title of "A<B" gives "<Title><![CDATA[A<B]]></Title>". The order
            // follows Hashtable enumeration, not field order.
            LogManagement.WriteLine("Enter Item ParseListItemAsXM method.", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            StringBuilder sbXML = new StringBuilder();
            try
            {

                SPListItem spListItem = properties.ListItem;
                SPFieldCollection fields = spListItem.Fields;
                HashSet<String> keysSet = new HashSet<string>();
                Hashtable fieldHashtable = new Hashtable();
                // fields handling
                foreach (SPField field in fields)
                {
                    // The HashSet keeps each StaticName once, and hidden fields are skipped, so
                    // only visible columns reach the message.
                    if (!keysSet.Contains(field.StaticName) && !field.Hidden)
                    {
                        keysSet.Add(field.StaticName);
                    }
                }

                foreach (string sKey in keysSet)
                {
                    try
                    {
                        // If reading one field fails, that field is logged and skipped while the
                        // rest are still read. A null value leaves the field out entirely.
                        Object value = spListItem[sKey];
                        if (value != null)
                        {
                            fieldHashtable.Add(sKey, spListItem[sKey].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManagement.WriteLine(ex.Message, LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
                        continue;
                    }
                }

                // Keys are StaticNames used directly as element names. Values are escaped, but
                // names are not.
                foreach (DictionaryEntry childNode in fieldHashtable)
                {
                    sbXML.Append("<");
                    sbXML.Append(childNode.Key);
                    sbXML.Append(">");
                    string subData = childNode.Value.ToString();
                    sbXML.Append(EscapeXMLSpecialCharacters(subData));
                    sbXML.Append("</");
                    sbXML.Append(childNode.Key);
                    sbXML.Append(">");
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine("The method ParseListItemAsXML error: " + ex.Message + " method.", LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
            }
            LogManagement.WriteLine("ParseListItemAsXM data for property:" + sbXML.ToString(), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine("Exit Item ParseListItemAsXM method.", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);

            // After an outer failure, the elements appended so far are returned, possibly an empty
            // string.
            return sbXML.ToString();
        }

        /// <summary>
        /// Some common handle methods related to list item
        /// </summary>
        private void HandleWithListItemEvent(SPItemEventProperties properties, string operationName)
        {
            // This is the shared path for all four overrides. Exceptions are caught here so each
            // override's exit log line still runs.
            LogManagement.WriteLine("Enter HandleWithListItemEvent: " + operationName + " method.", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine(new StringBuilder("The List Title is:").Append(properties.ListTitle).Append("The WebSite URL is:").Append(properties.RelativeWebUrl).ToString(), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            try
            {
                SPWeb spWeb = properties.Web;
                SPSite spSite = spWeb.Site;
                SPList spList = properties.List;
                SendEventHandlerMessageToEMS(properties, operationName);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine("HandleWithListItemEvent throws the exception, the operation name is:" + operationName + ex.Message, LogLevel.WARNING, TibcoAppName.EVENT_HANDLER);
            }
            LogManagement.WriteLine("Exit Item " + operationName + " method.", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
        }

        /// <summary>
        /// Runs after the item has been added, with the new item available through
        /// properties.ListItem.
        /// </summary>
        public override void ItemAdded(SPItemEventProperties properties)
        {
            // The list title is logged when set, otherwise the list id.
            LogManagement.WriteLine(
                "Enter ItemAdded-EventHandler, Operated with List Title: " + (properties.ListTitle != null ? properties.ListTitle : ",List ID:" + properties.ListId + " for ItemAdded events"), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine("Operated with List ItemID: " + properties.ListItemId + " for ItemAdded events", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);

            HandleWithListItemEvent(properties, EVENT_OP_ADDED);

            LogManagement.WriteLine("Exit ItemAdded-EventHandler,ListID:" + properties.ListId, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
        }

        /// <summary>
        /// Runs after an edit is saved. The body carries the item's field values at the time this
        /// handler reads them.
        /// </summary>
        public override void ItemUpdated(SPItemEventProperties properties)
        {
            LogManagement.WriteLine(
                "Enter ItemUpdated-EventHandler,Operated with List Title: " + (properties.ListTitle != null ? properties.ListTitle : ",List ID:" + properties.ListId + " for ItemUpdated events"), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine("Operated with List ItemID: " + properties.ListItemId + " for ItemUpdated events", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);

            HandleWithListItemEvent(properties, EVENT_OP_UPDATED);

            LogManagement.WriteLine("Exit ItemUpdated-EventHandler,ListID:" + properties.ListId, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
        }

        /// <summary>
        /// Runs before the deletion, while the item can still be read, so its fields can go into
        /// the message. No exception escapes and Cancel is never set, so the deletion goes ahead
        /// whatever the send result.
        /// </summary>
        public override void ItemDeleting(SPItemEventProperties properties)
        {
            LogManagement.WriteLine(
                "Enter ItemDeleting-EventHandler,Operated with List Title: " + (properties.ListTitle != null ? properties.ListTitle : ",List ID:" + properties.ListId + " for ItemDeleting events"), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine("Operated with List ItemID: " + properties.ListItemId + " for ItemDeleting events", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);

            HandleWithListItemEvent(properties, EVENT_OP_DELETING);

            LogManagement.WriteLine("Exit ItemDeleting-EventHandler,ListID:" + properties.ListId, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
        }

        /// <summary>
        /// Runs after removal. A null ListItem leaves the display name and data out of the message.
        /// </summary>
        public override void ItemDeleted(SPItemEventProperties properties)
        {
            LogManagement.WriteLine(
                "Enter ItemDeleted-EventHandler,Operated with List Title: " + (properties.ListTitle != null ? properties.ListTitle : ",List ID:" + properties.ListId + " for ItemDeleted events"), LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
            LogManagement.WriteLine("Operated with List ItemID: " + properties.ListItemId + " for ItemDeleted events", LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);

            HandleWithListItemEvent(properties, EVENT_OP_DELETED);

            LogManagement.WriteLine("Exit ItemDeleted-EventHandler,ListID:" + properties.ListId, LogLevel.DEBUG, TibcoAppName.EVENT_HANDLER);
        }


        /// <summary>
        /// Wraps the listed fields between xmlHead and xmlTail. Values are appended as given, since
        /// they were escaped when collected. Data {EventType:"ItemAdded"} with order [EventType,
        /// ListId] gives xmlHead + "&lt;EventType&gt;ItemAdded&lt;/EventType&gt;" + xmlTail. Keys
        /// not in orderNames are ignored.
        /// </summary>
        private string GenerateXMLByDictionary(Hashtable data, List<string> orderNames)
        {
            StringBuilder xmlbuilder = new StringBuilder(xmlHead);
            // Null data or an empty order returns "" rather than a bare head and tail.
            if (data == null || orderNames == null || orderNames.Count == 0)
            {
                return "";
            }
            foreach (string localname in orderNames)
            {
                if (data.ContainsKey(localname))
                {
                    // The cast throws for a value that is not a string. GetEventMessage stores
                    // only strings.
                    string localValue = (string)data[localname];
                    xmlbuilder.Append("<" + localname + ">");
                    // A null value still produces an empty element pair.
                    if (localValue != null)
                    {
                        xmlbuilder.Append(localValue);
                    }
                    xmlbuilder.Append("</" + localname + ">");
                }

            }
            xmlbuilder.Append(xmlTail);
            // The full body is logged at INFO level, including any item data it holds.
            LogManagement.WriteLine(xmlbuilder.ToString(), LogLevel.INFO, TibcoAppName.Common_Function);
            return xmlbuilder.ToString();
        }


    }
}
