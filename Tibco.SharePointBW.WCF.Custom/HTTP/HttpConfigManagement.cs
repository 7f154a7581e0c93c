/*
 * Stores HTTP settings in SharePoint property bags: one HttpConfig XML on a site collection's root
 * web, and numbered HttpConfig entries on list root folders, keyed by list title and event or
 * notification type. Each public operation builds a delegate, runs it through
 * SPSecurity.RunWithElevatedPrivileges, and opens its own SPSite from the given URL. Failures are
 * logged and rethrown as a plain Exception carrying only the message. Every serialize and restore
 * call uses GlobalSecurityKey, which is derived from a farm property created on first use, so the
 * same key comes back while that property is unchanged. Deleting the root config also unregisters
 * event handlers on every list of every web.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel.Activation;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Client;
using Microsoft.SharePoint.Client.Services;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.Constants;
using Tibco.SharePointBW.WCF.Custom.EventHandler;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    /// <summary>
    /// TIBCO HTTP 的相關設定
    /// </summary>
    [BasicHttpBindingServiceMetadataExchangeEndpointAttribute]
    [AspNetCompatibilityRequirementsAttribute(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class HttpConfigManagement : IHttpConfigManagement
    {
        /// <summary>
        /// 增加 TIBCO 的 Http 相關訊息
        /// </summary>
        /// <param name="sharePointURL">Current SharePoint URL</param>
        /// <param name="httpConfig">HttpConfig Object</param>
        public void AddHttpServerConfigInfo4RootWeb(String sharePointURL, HttpConfig httpConfig)
        {
            // The delegate is built and run inside the try. Elevated code runs synchronously, so
            // its exceptions reach the catch below.
            SPSecurity.CodeToRunElevated elevatedCode = null;
            try
            {
                if (null == elevatedCode)
                {
                    elevatedCode = delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            site.OpenWeb("").Dispose();
                            // Overwrites any earlier value under HTTP_CONFIG_KEY. Passwords are
                            // encrypted with GlobalSecurityKey, the key
                            // GetHttpServerConfigInfoByKey4RootWeb decrypts with.
                            site.RootWeb.AllProperties[HttpConfig.HTTP_CONFIG_KEY] = httpConfig.SerializeToXMLstring(GlobalSecurityKey);
                            // AllProperties changes are persisted only by Update; without it the
                            // value is lost when the site is disposed.
                            site.RootWeb.Update();
                        }

                    };
                }
                // The SPSite is created inside the delegate, so it is opened with the elevated
                // identity rather than the caller's.
                SPSecurity.RunWithElevatedPrivileges( elevatedCode );
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                // Only the message reaches the caller; the exception type and stack trace exist
                // only in the log written above.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 刪除 TIBCO 的 Http 相關訊息
        /// </summary>
        /// <param name="sharePointURL">Current SharePoint URL</param>
        /// <param name="httpConfig">HttpConfig Object</param>
        public void DeleteHttpServerConfigInfo4RootWeb(string sharePointURL, HttpConfig httpConfig)
        {
            SPSecurity.CodeToRunElevated elevatedCode = null;
            try
            {
                if (null == elevatedCode)
                {
                    elevatedCode = delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            // Delete HTTP ServerConfig 
                            if (site.RootWeb.AllProperties.ContainsKey(HttpConfig.HTTP_CONFIG_KEY))
                            {
                                // Assigning null and calling Update clears the stored config. The
                                // handler cleanup below runs only when a config was present.
                                site.RootWeb.AllProperties[HttpConfig.HTTP_CONFIG_KEY] = null;
                                site.RootWeb.Update();
                                // AllWebs covers every web in the site collection, and each web is
                                // disposed after its lists are processed.
                                SPWebCollection allWebs = site.AllWebs;
                                foreach (SPWeb web in allWebs)
                                {
                                    //取得List Title , 取得 EventType
                                    SPListCollection spListCol = web.Lists;

                                    // List IDs are copied first, so the Lists collection is not
                                    // being enumerated while unregister4List changes the lists.
                                    List<Guid> spListGUIDs = new List<Guid>();
                                    foreach (SPList spList in spListCol) {
                                        spListGUIDs.Add(spList.ID);
                                    }

                                    foreach(Guid spListGUID in spListGUIDs) {
                                        SPList spList = web.Lists[spListGUID];                                        
                                        IRegisterEventHandleManager registerEventHandleHelper = new RegisterEventHandleManager();
                                        // Every event type from WCFConstants.GetAllEventTypes is
                                        // unregistered on every list, whether or not it was
                                        // registered.
                                        registerEventHandleHelper.unregister4List(spList, WCFConstants.GetAllEventTypes());
                                    }
                                    web.Dispose();
                                }
                            }
                        }

                    };
                }
                SPSecurity.RunWithElevatedPrivileges( elevatedCode );
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 取得 TIBCO 的 Http 相關訊息
        /// </summary>
        /// <param name="sharePointURL">Current SharePoint URL</param>
        /// <returns>Config Object</returns>
        public HttpConfig GetHttpServerConfigInfoByKey4RootWeb(string sharePointURL)
        {
            SPSecurity.CodeToRunElevated elevatedCode = null;
            
            // Stays null when the root web has no stored config, and the caller then receives
            // null.
            HttpConfig httpConfigValue = null;
            try
            {
                if (null == elevatedCode)
                {
                    elevatedCode = delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            //get Event Type
                            if (site.RootWeb.AllProperties.ContainsKey(HttpConfig.HTTP_CONFIG_KEY))
                            {
                                // RestoreHttpConfigByXML logs and absorbs XML errors, so a corrupt
                                // stored value gives a default HttpConfig, not an exception.
                                string httpConfigXML = site.RootWeb.AllProperties[HttpConfig.HTTP_CONFIG_KEY].ToString();
                                httpConfigValue = HttpConfig.RestoreHttpConfigByXML(httpConfigXML, GlobalSecurityKey);
                            }
                        }
                    };
                }
                // The delegate has finished by the time this returns, so httpConfigValue is
                // already set for the return below.
                SPSecurity.RunWithElevatedPrivileges( elevatedCode );
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
            return httpConfigValue;
        }

        /// <summary>
        /// 取得TIBCO Global的SecurityKey，若沒有則創立新的，用於加解密
        /// </summary>
        public static string GlobalSecurityKey
        {
            get
            {
                string securityKey = "";
                try
                {
                    SPFarm farm = SPFarm.Local;
                    // The farm property bag is shared across the farm. "as string" yields null
                    // when the value is absent or not a string.
                    securityKey = farm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] as string;
                    //寫入方式
                    if (string.IsNullOrEmpty(securityKey))
                    {
                        // On first use, a random Guid in "N" format (32 hex digits, no dashes) is
                        // stored with farm.Update, and later calls read that same value.
                        farm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] = Guid.NewGuid().ToString("N");
                        farm.Update();
                        // The value is re-read from the property bag, so the key used is the one
                        // actually stored.
                        securityKey = farm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] as string;
                    }
                }
                catch (Exception)
                {
                    //if not able to use 
                }
                //if not global key to be initial
                if (string.IsNullOrEmpty(securityKey))
                {
                    // Reached when the farm could not be read or updated, since the catch above
                    // discards the error; the key then comes from this fixed literal.
                    securityKey = "GLOBAL_SECURITY_KEY_PLACEHOLDER";
                }
                // Callers get the EncryptSHA1 hash of the value, not the raw farm property, so
                // anything that reads the property directly must hash it the same way to match.
                return UtilEncryption.EncryptSHA1(securityKey);
            }
        }

        /// <summary>
        /// Appends httpconfig to one list's root folder, or to every non-hidden list in the web
        /// when listTag is null. When useGUID is true, webTag and listTag are GUID strings;
        /// otherwise they are a site-relative web path and a list title.
        /// </summary>
        public void AddHTTPDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, string eventType, string notificationType, HttpConfig httpconfig)
        {
            SPSecurity.CodeToRunElevated elevatedCode = null;

            try
            {
                if (null == elevatedCode)
                {
                    elevatedCode = delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb spWeb = null;
                            // A null webTag returns null, and then nothing is written; using
                            // accepts a null SPWeb and disposes the web otherwise.
                            spWeb = getSPWebByWebTag(site, useGUID, webTag);
                            using (spWeb)
                            if (null != spWeb)
                            {
                                if (listTag != null)
                                {
                                    // When no list matches the tag, the lookup throws, which ends
                                    // the whole call through the outer catch.
                                    SPList spList = getSPListByListTag(spWeb, useGUID, listTag);
                                    UpdateDestinationName4List(spList, eventType, notificationType, httpconfig, "ADD");
                                }
                                else
                                {
                                    SPListCollection spListCol = spWeb.Lists;
                                    if (null != spListCol && spListCol.Count  > 0)
                                    {
                                        foreach (SPList spList in spListCol)
                                        {

                                            // Hidden lists are skipped only when adding;
                                            // DeleteHTTPDestinationName4List also clears hidden
                                            // lists.
                                            if (!spList.Hidden)
                                            {
                                                UpdateDestinationName4List(spList, eventType, notificationType, httpconfig, "ADD");
                                            }
                                        }
                                    }
                                }

                            }
                        }

                    };
                }

                SPSecurity.RunWithElevatedPrivileges( elevatedCode );
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Clears the stored entries for one list, or for every list in the web (hidden lists
        /// included) when listTag is null. The tags are resolved as in AddHTTPDestinationName4List.
        /// </summary>
        public void DeleteHTTPDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, string eventType, string notificationType, HttpConfig httpconfig)
        {
            SPSecurity.CodeToRunElevated elevatedCode = null;

            try
            {
                if (null == elevatedCode)
                {
                    elevatedCode = delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb spWeb = getSPWebByWebTag(site, useGUID, webTag);
                            using (spWeb)
                            if (null != spWeb)
                            {
                                if (listTag != null)
                                {
                                    SPList spList = getSPListByListTag(spWeb, useGUID, listTag);
                                    UpdateDestinationName4List(spList, eventType, notificationType, httpconfig, "DEL");

                                }
                                else
                                {
                                    SPListCollection spListCol = spWeb.Lists;
                                    if (null != spListCol && spListCol.Count > 0)
                                    {
                                        foreach (SPList spList in spListCol)
                                        {
                                            // No Hidden check here, unlike the add path.
                                            UpdateDestinationName4List(spList, eventType, notificationType, httpconfig, "DEL");
                                        }
                                    }
                                }

                            }
                        }

                    };
                }

                SPSecurity.RunWithElevatedPrivileges( elevatedCode );
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// On each list's root folder, keeps a numbered series of serialized HttpConfig values
        /// under a base key HTTP_CONFIG_KEY + "." + list title + "." + suffix, with the count under
        /// base + ".Count". EventHandler uses eventType as the suffix, RefreshData uses
        /// "RefreshData", and any other notificationType uses both keys. "ADD" appends an entry,
        /// and any other action clears all entries.
        /// </summary>
        private void UpdateDestinationName4List(SPList spList, string eventType, string notificationType, HttpConfig httpconfig, string action)
        {
            try
            {
                if (action.Equals("ADD"))
                {
                    List<string> hadTypeStrings = new List<string>();
                    if (notificationType.Equals(HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER))
                    {
                        // For example, a list titled Tasks with eventType ItemAdded gives
                        // "tibco.sharepoint.http.config.key.Tasks.ItemAdded".
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + eventType);
                    }
                    else if (notificationType.Equals(HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA))
                    {
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + notificationType);
                    }
                    else
                    {
                        //for EventHandler & RefreshData
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + eventType);
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + notificationType);
                    }

                    foreach (string hadTypeString in hadTypeStrings)
                    {
                        // The first entry sets Count to 1 and stores the XML under base + "1"; the
                        // index follows the key with no dot.
                        if (!spList.RootFolder.Properties.ContainsKey(hadTypeString + ".Count"))
                        {
                            spList.RootFolder.Properties[hadTypeString + ".Count"] = 1;
                            spList.RootFolder.Properties[hadTypeString + 1] = httpconfig.SerializeToXMLstring(GlobalSecurityKey);
                        }
                        else
                        {
                            // For example, a stored Count of 2 gives maxIndex 3, writes base + "3"
                            // and stores 3. There is no duplicate check, so adding the same config
                            // twice creates two entries.
                            int maxIndex = Convert.ToInt32(spList.RootFolder.Properties[hadTypeString + ".Count"]) + 1;
                            spList.RootFolder.Properties[hadTypeString + maxIndex] = httpconfig.SerializeToXMLstring(GlobalSecurityKey);
                            spList.RootFolder.Properties[hadTypeString + ".Count"] = maxIndex;
                        }
                        // Update persists this key's entries before the next key is handled.
                        spList.RootFolder.Update();
                    }
                }
                else
                {
                    List<string> hadTypeStrings = new List<string>();
                    if (notificationType.Equals(HttpConfig.NOTIFICATION_TYPE_EVENT_HANDLER))
                    {
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + eventType);
                    }
                    else if (notificationType.Equals(HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA))
                    {
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + notificationType);
                    }
                    else
                    {
                        //for EventHandler & RefreshData
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + eventType);
                        hadTypeStrings.Add(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + notificationType);
                    }
                    foreach (string hadTypeString in hadTypeStrings)
                    {
                        // A missing .Count reads as null, which Convert.ToInt32 turns into 0, so
                        // the loop is skipped.
                        int maxIndex = Convert.ToInt32(spList.RootFolder.Properties[hadTypeString + ".Count"]);
                        for (int i = 1; i <= maxIndex; i++)
                        {
                            if (spList.RootFolder.Properties.ContainsKey(hadTypeString + i))
                            {
                                // Every numbered entry under the key is cleared, whatever
                                // httpconfig was passed.
                                spList.RootFolder.Properties[hadTypeString + i] = null;
                            }
                            // Count ends at 0, so a later ADD finds maxIndex 1 and starts again at
                            // base + "1".
                            spList.RootFolder.Properties[hadTypeString + ".Count"] = 0;
                        }
                        spList.RootFolder.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The caller owns the returned SPWeb and must dispose it. It returns null when the site or
        /// webTag is null.
        /// </summary>
        private SPWeb getSPWebByWebTag(SPSite spSite, bool useGUID, string webTag)
        {
            SPWeb spWeb = null;
            try
            {

                if (null == spSite || null == webTag)
                {
                    return null;
                }

                if (useGUID)
                {
                    // A malformed GUID string throws FormatException, which is logged and rethrown
                    // as a plain Exception.
                    Guid webGUID = new Guid(webTag);
                    spWeb = spSite.OpenWeb(webGUID);
                }
                else
                {
                    if (webTag.StartsWith("/"))
                    {
                        // The leading slash is removed so the path is taken relative to the site;
                        // for example, "/sub/team" opens "sub/team".
                        webTag = webTag.Substring(1);
                    }
                    spWeb = spSite.OpenWeb(webTag);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
            return spWeb;
        }

        private SPList getSPListByListTag(SPWeb spWeb, bool useGUID, string listTag)
        {

            SPList spList = null;
            try
            {

                if (null == spWeb || null == listTag)
                {
                    return null;
                }

                if (useGUID)
                {
                    Guid listGUID = new Guid(listTag);
                    // GUID lookup; no matching list makes the indexer throw.
                    spList = spWeb.Lists[listGUID];
                }
                else
                {
                    // Lookup by list title; a title with no matching list throws.
                    spList = spWeb.Lists[listTag];
                }

            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
            return spList;
        }

    }
}
