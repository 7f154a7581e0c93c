/*
 * Reads SharePoint farm structure for the JMS management tool: the webs of a site collection, the
 * visible lists of a web, the lists that carry the tool's event receivers, and the
 * non-administration web applications with their site collections and stored EMS settings. Each
 * public method does its SharePoint work inside SPSecurity.RunWithElevatedPrivileges and fills a
 * list declared outside the delegate, then returns that list once the delegate finishes. Results
 * come back as StrItemVO id/name pairs, string arrays or WebApplicationsVO objects.
 * GetListOperationNames calls GetOperationNamesByWebNames, which calls GetOperationNamesByList
 * once per list, and all three add to one shared result list. Failures are logged and rethrown as
 * a new Exception; the web and list name methods also show a message box first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using Tibco.SharePointBW.Common;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Windows.Forms;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    class SharePointWebListManagement: ISharePointWebListManagement
    {

        /// <summary>
        /// Returns one entry per web, using the web GUID as id and a display path. The root web's
        /// path is "/"; every other web gets its server-relative URL with the root web's URL
        /// trimmed off by UtilstringHelper. Passing includeRootWeb as false drops the root web.
        /// </summary>
        public List<StrItemVO> GetWebNames(string siteURL, bool includeRootWeb)
        {
            List<StrItemVO> webNames = new List<StrItemVO>();

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                try
                {
                    using (SPSite currentSite = new SPSite(siteURL))
                    {
                        SPWebCollection spWebs = currentSite.AllWebs;
                        // The root web's server-relative URL is the prefix removed from every
                        // other web's URL.
                        SPWeb spWebRoot = currentSite.RootWeb;
                        string rootURL = spWebRoot.ServerRelativeUrl;
                        foreach (SPWeb spWeb in spWebs)
                        {
                            bool isRootWebFlag = spWeb.IsRootWeb;
                            if (includeRootWeb || !isRootWebFlag)
                            {
                                string webURL = spWeb.ServerRelativeUrl;
                                string webPartURL = "";
                                if (spWeb.IsRootWeb)
                                {
                                    webPartURL = "/";
                                }
                                else
                                {
                                    webPartURL = UtilstringHelper.TrimPrefixWithSpecifiedStr(webURL, rootURL);
                                }
                                // A null from the trimming helper leaves that web out of the
                                // result.
                                if (webPartURL != null)
                                {
                                    StrItemVO strItemVO = new StrItemVO(spWeb.ID.ToString(), webPartURL);
                                    webNames.Add(strItemVO);
                                }
                            }
                            // Each web from AllWebs is disposed inside the loop, whether or not it
                            // was added.
                            spWeb.Dispose();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A modal message box is shown before rethrowing, and the rethrown exception
                    // keeps only the message text.
                    MessageBox.Show(exception.Message, "Connection Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    LogManagement.WriteLine(exception.Message, LogLevel.ERROR, "JMS Management Tool");
                    LogManagement.WriteLine(exception.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                    throw new Exception(exception.Message);
                }

            });

            return webNames;
        }

        /// <summary>
        /// Returns the visible lists of one web, using the list GUID as id and a name of the form
        /// catalog name, "---", list title.
        /// </summary>
        public List<StrItemVO> GetListNamesByWebID(string siteURL, Guid guidWeb)
        {
            List<StrItemVO> listNames = new List<StrItemVO>();

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                try
                {
                    using (SPSite currentSite = new SPSite(siteURL))
                    {
                        // The web is opened by GUID and disposed by the using statement below,
                        // which covers the whole foreach.
                        SPWeb spWeb = currentSite.OpenWeb(guidWeb);
                        SPListCollection lists = spWeb.Lists;

                        using (spWeb)
                        foreach (SPList list in lists)
                        {
                            if (!list.Hidden)
                            {
                                // Lists for which the helper returns no catalog name are left out.
                                string listName = SharePointCommonHelper.GetListNameByCatalog(list);
                                if (listName != null)
                                {
                                    StrItemVO strItemVO = new StrItemVO(list.ID.ToString(), listName + "---" + list.Title);
                                    listNames.Add(strItemVO);
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Connection Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    LogManagement.WriteLine(exception.Message, LogLevel.ERROR, "JMS Management Tool");
                    LogManagement.WriteLine(exception.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                    throw new Exception(exception.Message);
                }
            });
            return listNames;
        }

        /// <summary>
        /// Picks the scope from the ids. With no web id it scans every web in the site collection.
        /// With a web id and no list id it scans every list of that web, and with both it checks
        /// that single list. A list id given without a web id is ignored. Each qualifying list adds
        /// one row: "/" plus web name, list title, receiver types, and list GUID.
        /// </summary>
        public List<string[]> GetListOperationNames(string spSiteURL, string spWebNameID, string listID, List<string> lsEventType)
        {
            List<string[]> ls = new List<string[]>();

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite currentSite = new SPSite(spSiteURL))
                {
                    try
                    {
                        if (spWebNameID != null)
                        {
                            // new Guid throws on a malformed id; the catch below logs the error
                            // and rethrows it.
                            SPWeb spWeb = currentSite.OpenWeb(new Guid(spWebNameID));
                            using (spWeb)
                            if (listID == null)
                            {
                                GetOperationNamesByWebNames(ls, spWeb, lsEventType);
                            }
                            else
                            {
                                // GetOperationNamesByList returns null when this list has none of
                                // the requested receivers, and then no row is added.
                                SPList list = spWeb.Lists[new Guid(listID)];
                                string webName = new StringBuilder("/").Append(spWeb.Name).ToString();
                                string[] opNames = GetOperationNamesByList(webName, list, lsEventType);

                                if (opNames != null)
                                    ls.Add(opNames);

                            }
                        }
                        else
                        {
                            SPWebCollection spWebs = currentSite.AllWebs;
                            // Each web from AllWebs is disposed after its lists are scanned.
                            foreach (SPWeb spWeb in spWebs)
                            {
                                GetOperationNamesByWebNames(ls, spWeb, lsEventType);
                                spWeb.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                        LogManagement.WriteLine("IndexFo throw new Exception(e.Message);rm-->getListOperationNames():" + ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                        throw new Exception(ex.Message);
                    }
                }
            });
            return ls;
        }

        /// <summary>
        /// Appends to the caller's list instead of returning one, so rows from several webs build
        /// up in enumeration order.
        /// </summary>
        private void GetOperationNamesByWebNames(List<string[]> ls, SPWeb spWeb, List<string> lsEventType)
        {

            try
            {
                // The web label is the web's name with a leading slash, the same form the
                // single-list branch builds.
                string webName = new StringBuilder("/").Append(spWeb.Name).ToString();
                SPListCollection lists = spWeb.Lists;

                IEnumerator enumerator = lists.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    SPList list = (SPList)enumerator.Current;
                    string[] operationNames = GetOperationNamesByList(webName, list, lsEventType);
                    if (operationNames != null)
                        ls.Add(operationNames);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine("IndexForm-->getListOperationNames():" + ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// return {"NameCast", "ListName", "ListEventProperty", "ListGUID"}
        /// </summary>
        private string[] GetOperationNamesByList(string webName, SPList spList, List<string> lsEventType)
        {
            string[] result = null;

            // The first pass keeps only receivers whose class name contains the event handler
            // class constant; a list without such a receiver returns null.
            List<SPEventReceiverDefinition> bwSPEventRds = new List<SPEventReceiverDefinition>();
            SPEventReceiverDefinitionCollection rdDefinitions = spList.EventReceivers;
            for (int count = 0, sum = rdDefinitions.Count; count < sum; count++)
            {
                SPEventReceiverDefinition rdNew = rdDefinitions[count];
                if (rdNew.Class.IndexOf(ConstantsBWConfiguration.EVENT_HANDLER_CLASS_NAME) >= 0)
                    bwSPEventRds.Add(rdNew);
            }

            if (bwSPEventRds.Count <= 0)
                return null;

            // The list qualifies only if at least one kept receiver has a type whose ToString text
            // is in lsEventType.
            bool isExistEvent = false;
            foreach (SPEventReceiverDefinition spRd in bwSPEventRds)
            {
                if (lsEventType.Contains(spRd.Type.ToString()))
                {
                    isExistEvent = true;
                    break;
                }
            }

            if (!isExistEvent)
                return null;

            {
                // The third field lists the types of all kept receivers, not only the requested
                // ones, separated by commas with no trailing comma. Example: receivers of type
                // ItemAdded and ItemDeleting, with lsEventType holding only ItemAdded, give
                // "ItemAdded,ItemDeleting". A type registered twice appears twice.
                StringBuilder eventTypes = new StringBuilder();
                for (int count1 = 0, sum = bwSPEventRds.Count; count1 < sum; count1++)
                {
                    SPEventReceiverDefinition rdNew = bwSPEventRds[count1];
                    eventTypes.Append(rdNew.Type.ToString());
                    if (count1 != (sum - 1))
                        eventTypes.Append(",");
                }
                result = new string[] { webName, spList.Title, eventTypes.ToString(), spList.ID.ToString() };
            }
            return result;

        }

        /// <summary>
        /// return all web applications by current farm
        /// </summary>
        public List<WebApplicationsVO> GetAllWebApplications4LocalFarm()
        {
            List<WebApplicationsVO> lsWebApplicationsVO = new List<WebApplicationsVO>();
            try
            {
                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                        // Walks every service of the local farm and keeps the SPWebService
                        // instances, whose web applications are then listed.
                        SPServiceCollection services = SPFarm.Local.Services;
                        foreach (SPService service in services)
                        {
                            if (service is SPWebService)
                            {
                                SPWebService webService = (SPWebService)service;
                                foreach (SPWebApplication webapp in webService.WebApplications)
                                {
                                    // Skipping SPAdministrationWebApplication keeps Central
                                    // Administration out of the result.
                                    if (!(webapp is SPAdministrationWebApplication))
                                    {
                                        WebApplicationsVO webApplicationsVO = new WebApplicationsVO();
                                        webApplicationsVO.WebApplicationName = webapp.DisplayName;
                                        webApplicationsVO.WebApplicationGUID = webapp.Id.ToString();
                                        List<StrItemVO> allWeb = new List<StrItemVO>();
                                        SPSiteCollection siteCollections = webapp.Sites;
                                        List<WebSiteWithEMSConfigVO> lsWebSiteWithEMSConfigVO = new List<WebSiteWithEMSConfigVO>();
                                        foreach (SPSite spSiteNew in siteCollections)
                                        {
                                            // Each site collection is identified by its root web
                                            // URL, and its display name is the URL, " - ", and the
                                            // root web title.
                                            StrItemVO strItemVO = new StrItemVO();
                                            strItemVO.id = spSiteNew.RootWeb.Url;
                                            strItemVO.name = new StringBuilder(spSiteNew.RootWeb.Url).Append(" - ").Append(spSiteNew.RootWeb.Title).ToString();
                                            allWeb.Add(strItemVO);

                                            // Only site collections whose root web property bag
                                            // holds the EMS config key get a
                                            // WebSiteWithEMSConfigVO, and it shares the same
                                            // StrItemVO object that goes into WebSites.
                                            if (spSiteNew.RootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                                            {
                                                EMSConfig emsConfig = null;
                                                string emsConfigInfo = spSiteNew.RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY].ToString();
                                                // The stored XML is turned back into an EMSConfig
                                                // using the shared key from
                                                // EMSServerConfigManagement; a failure here ends the
                                                // whole scan through the catch below.
                                                emsConfig = EMSConfig.RestoreEMSConfigByXML(emsConfigInfo, EMSServerConfigManagement.GlobalSecurityKey);
                                                WebSiteWithEMSConfigVO webSiteWithEMSConfigVO = new WebSiteWithEMSConfigVO();
                                                webSiteWithEMSConfigVO.StrItemVOSiteCollection = strItemVO;
                                                // SiteCollectionGUID holds the root web's ID, not
                                                // the SPSite ID.
                                                webSiteWithEMSConfigVO.SiteCollectionGUID = spSiteNew.RootWeb.ID.ToString();
                                                webSiteWithEMSConfigVO.EmsConfig = emsConfig;
                                                lsWebSiteWithEMSConfigVO.Add(webSiteWithEMSConfigVO);
                                            }

                                            // Each SPSite from the Sites collection is disposed
                                            // once its root web has been read.
                                            spSiteNew.Dispose();
                                        }
                                        webApplicationsVO.WebSites = allWeb;
                                        webApplicationsVO.WebSiteWithEMSConfigs = lsWebSiteWithEMSConfigVO;
                                        lsWebApplicationsVO.Add(webApplicationsVO);
                                    }
                                }
                            }
                        }
                });
            }
            catch (Exception ex1)
            {
                LogManagement.WriteLine(ex1.ToString(), LogLevel.ERROR, "JMS Management Tool");
                // Here the original exception is kept as the inner exception, unlike in the other
                // methods.
                throw new Exception("Can't get SharePoint Web Application Information!", ex1);
            }
            return lsWebApplicationsVO;
        }
    }
}
