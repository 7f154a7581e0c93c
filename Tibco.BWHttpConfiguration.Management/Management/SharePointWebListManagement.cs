/*
 * Reads SharePoint sites, webs, lists and farm web applications for the configuration tool,
 * running each SharePoint read inside SPSecurity.RunWithElevatedPrivileges. Pickers get StrItemVO
 * id/name pairs. GetListOperationNames walks one list, one web or all webs of a site, and for each
 * list calls GetOperationNamesByList once for event-handler rows and once for refresh rows. Those
 * rows take comma-joined server URLs from GetHttpListenerInfo, which reads HttpConfig entries from
 * the list's root folder properties, and each row also appends an HTTPDestinationVO to the
 * caller's list. Errors are logged and rethrown as new exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SharePoint;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Microsoft.SharePoint.Administration;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    class SharePointWebListManagement : ISharePointWebListManagement
    {
        /// <summary>
        /// 获取所有webs
        /// </summary>
        public List<StrItemVO> GetWebNames(string siteURL, bool includeRootWeb)
        {
            // Filled inside the elevated delegate and returned after it finishes. A failure
            // rethrows from the catch, so a partly filled list is not returned.
            List<StrItemVO> webNames = new List<StrItemVO>();
            SPSecurity.RunWithElevatedPrivileges(
                delegate()
                {
                    try
                    {
                        using (SPSite site = new SPSite(siteURL))
                        {
                            SPWebCollection webs = site.AllWebs;
                            // The root web's server-relative URL is the prefix trimmed from every
                            // other web's URL to build its label.
                            SPWeb rootWeb = site.RootWeb;
                            string rootWebName = rootWeb.ServerRelativeUrl;
                            foreach (SPWeb web in webs)
                            {
                                bool isRootWeb = web.IsRootWeb;
                                // The root web is listed only when includeRootWeb is true, while
                                // non-root webs always pass this check.
                                if (includeRootWeb || !isRootWeb)
                                {

                                    string webName = web.ServerRelativeUrl;
                                    string webRelativeUrl = "";

                                    // The root web is labelled "/", and other webs get their URL
                                    // trimmed by UtilstringHelper. A null result from that helper
                                    // drops the web from the list.
                                    if (web.IsRootWeb)
                                    {
                                        webRelativeUrl = "/";
                                    }
                                    else
                                    {
                                        webRelativeUrl = UtilstringHelper.TrimPrefixWithSpecifiedStr(webName, rootWebName);
                                    }

                                    if (webRelativeUrl != null)
                                    {
                                        // The item id is the web GUID string, which
                                        // GetListNamesByWebID and GetListOperationNames turn back
                                        // into a Guid.
                                        StrItemVO webNameListItemVO = new StrItemVO(web.ID.ToString(), webRelativeUrl);
                                        webNames.Add(webNameListItemVO);
                                    }
                                }

                                // Disposes every web the AllWebs enumeration opened, whether it
                                // was added or not, because SPWeb objects taken from AllWebs must
                                // be disposed by the caller.
                                web.Dispose();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Shows the error to the user and logs the message and stack trace. It
                        // then throws a new Exception carrying only the message, so the original
                        // type and stack survive only in the log.
                        System.Windows.Forms.MessageBox.Show(e.Message, "Connection Error Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        LogManagement.WriteLine(e.Message, LogLevel.ERROR, "JMS Management Tool");
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                        throw new Exception(e.Message);
                    }
                }
            );
            return webNames;
        }

        /// <summary>
        /// 获取当前WEB的List
        /// </summary>
        public List<StrItemVO> GetListNamesByWebID(string siteURL, Guid guidWeb)
        {
            List<StrItemVO> listNames = new List<StrItemVO>();
            SPSecurity.RunWithElevatedPrivileges(
                delegate()
                {
                    try
                    {
                        using (SPSite site = new SPSite(siteURL))
                        {
                            // Opens the web by GUID. The using below wraps only the foreach, so
                            // the web is disposed once all its lists have been read.
                            SPWeb web = site.OpenWeb(guidWeb);
                            SPListCollection lists = web.Lists;
                            using (web)
                            foreach (SPList list in lists)
                            {
                                // Hidden lists never appear in the picker.
                                if (!list.Hidden)
                                {
                                    string listName = SharePointCommonHelper.GetListNameByCatalog(list);
                                    // Lists for which SharePointCommonHelper.GetListNameByCatalog
                                    // returns null are skipped.
                                    if (listName != null)
                                    {
                                        string listFullURL = new StringBuilder(listName).Append("---").Append(list.Title).ToString();
                                        // The id is the list GUID string, and the display text
                                        // joins the helper's name and the list title with "---".
                                        // For example, name X and title Y give "X---Y".
                                        StrItemVO lstNameListItemVO = new StrItemVO(list.ID.ToString(), listName + "---" + list.Title);
                                        listNames.Add(lstNameListItemVO);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Same handling as in GetWebNames: a message box, two log lines, then a
                        // new Exception with only the message.
                        System.Windows.Forms.MessageBox.Show(e.Message, "Connection Error Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        LogManagement.WriteLine(e.Message, LogLevel.ERROR, "JMS Management Tool");
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                        throw new Exception(e.Message);
                    }
                }
            );
            return listNames;
        }

        /// <summary>
        /// Returns one string[5] per operation: web label, list title, event type (empty for
        /// refresh), "Event Handler" or "Refresh Data", and the comma-joined server URLs. With
        /// spWebNameID null it scans every web of the site, with only spWebNameID it scans all
        /// lists of that web, and with both ids it scans just that list. As a side effect it
        /// appends to httpDestinations, which must be non-null whenever a row is produced.
        /// </summary>
        public List<string[]> GetListOperationNames(string spSiteURL, string spWebNameID, string listID, List<string> lsEventType, List<HTTPDestinationVO> httpDestinations)
        {
            List<string[]> ls = new List<string[]>();

            SPSecurity.RunWithElevatedPrivileges(
                delegate()
                {

                    using (SPSite site = new SPSite(spSiteURL))
                    {
                        try
                        {

                            if (spWebNameID != null)
                            {
                                //Init Web List DropedDown Box
                                SPWeb spWeb = site.OpenWeb(new Guid(spWebNameID));
                                // The body of this using statement is the whole if/else, so the
                                // web is disposed after either branch.
                                using (spWeb)
                                if (listID == null)
                                {
                                    GetOperationNamesByWebNames(ls, spWeb, lsEventType, httpDestinations);
                                }
                                else
                                {
                                    // spWebNameID and listID must be GUID strings. A malformed one
                                    // makes new Guid throw, and the catch below logs and rethrows
                                    // that.
                                    SPList spList = spWeb.Lists[new Guid(listID)];
                                    string webName = "/" + spWeb.Name;
                                    // Event rows are collected before the refresh row, so each
                                    // list's event operations come before its refresh entry. A
                                    // null result from the event pass is skipped by the checks
                                    // below.
                                    List<string[]> lsEventOperNames = GetOperationNamesByList(webName, spList, lsEventType, httpDestinations);
                                    List<string[]> lsRefreshOperNames = GetOperationNamesByList(webName, spList, null, httpDestinations);
                                    if (lsEventOperNames != null)
                                    {
                                        foreach (string[] operName in lsEventOperNames)
                                        {
                                            ls.Add(operName);
                                        }
                                    }
                                    if (lsRefreshOperNames != null)
                                    {
                                        foreach (string[] operName in lsRefreshOperNames)
                                        {
                                            ls.Add(operName);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Whole-site scan: each web from AllWebs is disposed after its
                                // lists have been processed.
                                SPWebCollection webs = site.AllWebs;
                                foreach (SPWeb spWeb in webs)
                                {
                                    GetOperationNamesByWebNames(ls, spWeb, lsEventType, httpDestinations);
                                    spWeb.Dispose();
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Unlike the picker lookups, this shows no message box and only logs
                            // and rethrows. Because the catch sits inside the using, the site is
                            // still disposed.
                            LogManagement.WriteLine(e.Message, LogLevel.ERROR, "JMS Management Tool");
                            LogManagement.WriteLine("IndexForm-->getListOperationNames():" + e.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                            throw new Exception(e.Message);
                        }
                    }

                }
            );
            return ls;
        }

        /// <summary>
        /// Appends to ls, list by list, the event rows and then the refresh row for every list of
        /// spWeb. The web is not disposed here; both callers dispose it themselves.
        /// </summary>
        private void GetOperationNamesByWebNames(List<string[]> ls, SPWeb spWeb, List<string> lsEventType, List<HTTPDestinationVO> httpDestinations)
        {
            try
            {
                // The label is "/" plus SPWeb.Name, so a web named hr is shown as "/hr".
                string webName = "/" + spWeb.Name;
                List<string> webNamesList = new List<string>();
                SPListCollection spLists = spWeb.Lists;
                foreach (SPList spList in spLists)
                {
                    List<string[]> lsEventOperNames = GetOperationNamesByList(webName, spList, lsEventType, httpDestinations);
                    List<string[]> lsRefreshOperNames = GetOperationNamesByList(webName, spList, null, httpDestinations);
                    if (lsEventOperNames != null)
                    {
                        foreach (string[] operName in lsEventOperNames)
                        {
                            ls.Add(operName);
                        }
                    }
                    if (lsRefreshOperNames != null)
                    {
                        foreach (string[] operName in lsRefreshOperNames)
                        {
                            ls.Add(operName);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine("IndexForm-->getListOperationNames():" + e.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Builds the rows for one list. With lsEventType set, it returns event-handler rows or
        /// null. With lsEventType null, it returns at most one refresh row, and an empty list
        /// rather than null when there is none. Each row added also appends a matching
        /// HTTPDestinationVO to httpDestinations.
        /// </summary>
        private List<string[]> GetOperationNamesByList(string webName, SPList spList, List<string> lsEventType, List<HTTPDestinationVO> httpDestinations)
        {
            List<string[]> ls = new List<string[]>();

            if (lsEventType != null)
            {
                System.Collections.Hashtable sd = spList.RootFolder.Properties;
                List<SPEventReceiverDefinition> speReceiver = new List<SPEventReceiverDefinition>();
                SPEventReceiverDefinitionCollection spEventCollection = spList.EventReceivers;
                // Keeps only receivers whose Class contains EVENT_HANDLER_CLASS_NAME as a
                // substring; other receivers on the list are ignored.
                for (int i = 0, count = spEventCollection.Count; i < count; i++)
                {
                    SPEventReceiverDefinition eventDef = spEventCollection[i];
                    if (eventDef.Class.IndexOf(ConstantsBWConfiguration.EVENT_HANDLER_CLASS_NAME) >= 0)
                    {
                        speReceiver.Add(eventDef);
                    }
                }
                // With no matching receiver there are no event rows, and null rather than an empty
                // list is returned.
                if (speReceiver.Count <= 0)
                {
                    return null;
                }

                bool isExistedEventReceiver = false;
                // This only checks that at least one receiver type appears in lsEventType; it does
                // not filter the rows built below.
                foreach (SPEventReceiverDefinition eventReceiver in speReceiver)
                {
                    if (lsEventType.Contains(eventReceiver.Type.ToString()))
                    {
                        isExistedEventReceiver = true;
                        break;
                    }
                }

                if (!isExistedEventReceiver)
                {
                    return null;
                }

                // Builds a row for every matching receiver, including types not in lsEventType.
                // With ItemAdded and ItemUpdated receivers and lsEventType holding only
                // "ItemAdded", both get rows. Two receivers of the same type give two rows.
                for (int j = 0, jCount = speReceiver.Count; j < jCount; j++)
                {
                    HTTPDestinationVO httpdestinationVO = new HTTPDestinationVO();
                    StringBuilder operationName = new StringBuilder();
                    StringBuilder httpListenerInfo = new StringBuilder();
                    // The URL text may be empty here, since event rows are added even when no HTTP
                    // config exists for that type.
                    httpListenerInfo.Append(GetHttpListenerInfo(spList, speReceiver[j].Type.ToString()));
                    operationName.Append(speReceiver[j].Type.ToString());
                    ls.Add(new string[] { webName, spList.Title, operationName.ToString(), "Event Handler", httpListenerInfo.ToString() });
                    httpdestinationVO.NotificationTypeID = "Event Handler";
                    httpdestinationVO.WebName = webName;
                    httpdestinationVO.EventTypeID = speReceiver[j].Type.ToString();
                    httpdestinationVO.ListGUID = spList.ID.ToString();                    
                    httpDestinations.Add(httpdestinationVO);
                }
            }
            else
            {
                // Passing null as the event type makes GetHttpListenerInfo read the refresh-data
                // key instead.
                StringBuilder httpListenerInfo = new StringBuilder();

                httpListenerInfo.Append(GetHttpListenerInfo(spList, null));
                HTTPDestinationVO httpdestinationVO = new HTTPDestinationVO();

                // A refresh row exists only when at least one server URL was found under the
                // list's refresh key.
                if (!string.IsNullOrEmpty(httpListenerInfo.ToString()))
                {
                    ls.Add(new string[] { webName, spList.Title, "", "Refresh Data", httpListenerInfo.ToString() });
                    httpdestinationVO.NotificationTypeID = "Refresh Data";
                    httpdestinationVO.WebName = webName;
                    httpdestinationVO.EventTypeID = null;
                    httpdestinationVO.ListGUID = spList.ID.ToString();
                    httpDestinations.Add(httpdestinationVO);
                }
            }
            return ls;
        }

        /// <summary>
        /// 获取指定List对应的HTTP Config
        /// </summary>
        private string GetHttpListenerInfo(SPList list, string eventType)
        {
            // Collects the ServerUrl of each HttpConfig entry stored on the list's root folder,
            // joined by commas with a trailing comma. It returns an empty string when the count
            // key is absent or the count is zero or less.
            StringBuilder serverUrls = new StringBuilder();
            HttpConfig httpConfig = null;
            try
            {
                if (eventType != null)
                {
                    // The key joins HTTP_CONFIG_KEY, the list title and the event type with dots,
                    // so it depends on the list title, not its ID.
                    string configkey = HttpConfig.HTTP_CONFIG_KEY + "." + list.Title + "." + eventType;
                    if (list.RootFolder.Properties.ContainsKey(configkey + ".Count"))
                    {
                        int count = Convert.ToInt32(list.RootFolder.Properties[configkey + ".Count"]);
                        // Entries are numbered from 1 to the stored count and appended to the key
                        // with no separator, so a count of 2 reads key+"1" and key+"2". A
                        // non-numeric count or a missing entry throws, and the catch below wraps
                        // that.
                        for (int i = 1; i <= count; i++)
                        {
                            httpConfig = HttpConfig.RestoreHttpConfigByXML(list.RootFolder.Properties[configkey + i].ToString(), HttpConfigManagement.GlobalSecurityKey);
                            // Skips URLs already collected by splitting the text built so far. For
                            // example, entries with URLs a, b, a give "a,b,".
                            if (!serverUrls.ToString().Split(',').Contains(httpConfig.ServerUrl))
                            {
                                serverUrls.Append(httpConfig.ServerUrl);
                                serverUrls.Append(",");
                            }
                        }
                    }

                }
                else
                {
                    // Refresh entries use EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA as the last key
                    // part and are read the same way as event entries.
                    string configkey = HttpConfig.HTTP_CONFIG_KEY + "." + list.Title + "." + EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA;
                    if (list.RootFolder.Properties.ContainsKey(configkey + ".Count"))
                    {
                        int count = Convert.ToInt32(list.RootFolder.Properties[configkey + ".Count"]);
                        for (int i = 1; i <= count; i++)
                        {
                            httpConfig = HttpConfig.RestoreHttpConfigByXML(list.RootFolder.Properties[configkey + i].ToString(), HttpConfigManagement.GlobalSecurityKey);
                            if (!serverUrls.ToString().Split(',').Contains(httpConfig.ServerUrl))
                            {
                                serverUrls.Append(httpConfig.ServerUrl);
                                serverUrls.Append(",");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the full exception, then wraps it with the original as the inner exception.
                LogManagement.WriteLine(e.ToString(), LogLevel.ERROR, "JMS Management Tool");
                throw new Exception("Can't GetHttpListenerInfo!", e);
            }

            return serverUrls.ToString();
        }

        /// <summary>
        /// Lists every local-farm web application except Central Administration, with its site
        /// collections and any EMS configuration stored on each root web. WebSiteWithHttpConfigs is
        /// never set here, so it stays null in the returned objects.
        /// </summary>
        public List<WebApplicationsVO> GetAllWebApplications4LocalFarm()
        {
            List<WebApplicationsVO> lsWebApplicationsVO = new List<WebApplicationsVO>();
            try
            {
                SPSecurity.RunWithElevatedPrivileges(
                    delegate()
                    {
                        SPServiceCollection services = SPFarm.Local.Services;
                        foreach (SPService service in services)
                        {
                            // Only web services hold web applications; other farm services are
                            // skipped.
                            if (service is SPWebService)
                            {
                                SPWebService webService = (SPWebService)service;
                                foreach (SPWebApplication webApplication in webService.WebApplications)
                                {
                                    // The Central Administration application is an
                                    // SPAdministrationWebApplication and is left out.
                                    if (webApplication is SPAdministrationWebApplication)
                                    {
                                        continue;
                                    }

                                    WebApplicationsVO webApplicationsVO = new WebApplicationsVO();
                                    webApplicationsVO.WebApplicationName = webApplication.DisplayName;
                                    webApplicationsVO.WebApplicationGUID = webApplication.Id.ToString();

                                    List<StrItemVO> lsWebSite = new List<StrItemVO>();
                                    SPSiteCollection siteCollection = webApplication.Sites;
                                    List<WebSiteWithEMSConfigVO> lsSiteCollectionWithEMSConfigVO = new List<WebSiteWithEMSConfigVO>();
                                    foreach (SPSite site in siteCollection)
                                    {
                                        // The item id is the root web URL, not a GUID, and the
                                        // name is the URL and title joined by " - ". For example,
                                        // URL U and title T give "U - T".
                                        StrItemVO itemVO = new StrItemVO();
                                        itemVO.id = site.RootWeb.Url;
                                        itemVO.name = new StringBuilder(site.RootWeb.Url).Append(" - ").Append(site.RootWeb.Title).ToString();
                                        lsWebSite.Add(itemVO);

                                        // Only site collections whose root web has the EMS
                                        // property get a WebSiteWithEMSConfigVO. The XML is
                                        // restored with
                                        // EMSServerConfigManagement.GlobalSecurityKey, and the VO
                                        // shares the same itemVO instance held in WebSites.
                                        if (site.RootWeb.Properties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                                        {
                                            EMSConfig emsConfig = null;
                                            string propertyValue = site.RootWeb.Properties[EMSConfig.EMS_CONFIG_KEY];
                                            emsConfig = EMSConfig.RestoreEMSConfigByXML(propertyValue, EMSServerConfigManagement.GlobalSecurityKey);
                                            WebSiteWithEMSConfigVO siteCollectionWithEMSConfigVO = new WebSiteWithEMSConfigVO();
                                            siteCollectionWithEMSConfigVO.StrItemVOSiteCollection = itemVO;
                                            // Stores the root web's ID, not the SPSite ID.
                                            siteCollectionWithEMSConfigVO.SiteCollectionGUID = site.RootWeb.ID.ToString();
                                            siteCollectionWithEMSConfigVO.EmsConfig = emsConfig;
                                            lsSiteCollectionWithEMSConfigVO.Add(siteCollectionWithEMSConfigVO);

                                        }

                                        // Each SPSite from the Sites enumeration is disposed after
                                        // use.
                                        site.Dispose();
                                    }
                                    webApplicationsVO.WebSites = lsWebSite;
                                    webApplicationsVO.WebSiteWithEMSConfigs = lsSiteCollectionWithEMSConfigVO;
                                    lsWebApplicationsVO.Add(webApplicationsVO);
                                }
                            }
                        }
                    }
                );
            }
            catch (Exception e)
            {
                // A failure, including one raised inside the elevated delegate, is logged and
                // wrapped with this message and the original as the inner exception.
                LogManagement.WriteLine(e.ToString(), LogLevel.ERROR, "JMS Management Tool");
                throw new Exception("Can't get SharePoint Web Application Information!", e);
            }
            return lsWebApplicationsVO;
        }
    }
}
