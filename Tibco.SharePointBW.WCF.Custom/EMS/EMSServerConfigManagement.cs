using System;
using System.Collections.Generic;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using Microsoft.SharePoint.Administration;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.Constants;
using Tibco.SharePointBW.WCF.Custom.EventHandler;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    /// <summary>
    /// Required means the host must run WCF with ASP.NET compatibility enabled, or the service will
    /// not activate.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    [BasicHttpBindingServiceMetadataExchangeEndpointAttribute]
    public class EMSServerConfigManagement : IEMSServerConfigManagement
    {
        /// <summary>
        /// Same module name as the literal EMSConfig logs with, so both write under one name.
        /// </summary>
        private const String LOG_MODEL_NAME = "TIBCO Custom WCF";

        #region "EMS Server App Config Management: [GlobalSecurityKey, Root, WebTagID, ListTagID, destinationName]"

        /// <summary>
        /// Get global security key from farm configuration properties conditionally
        /// </summary>
        public static String GlobalSecurityKey
        {
            // The farm property holds the raw secret, a 32-hex-digit GUID created on the first
            // read. Callers only ever get it after UtilEncryption.EncryptSHA1, so one farm value
            // always yields one key. Changing or clearing that property changes the key used for
            // every stored password.
            get
            {
                String strGlobalSecurityKey = "";
                try
                {
                    SPFarm locFarm = SPFarm.Local;
                    // Any failure here, such as lacking rights to update the farm, is swallowed
                    // and falls through to the fallback below.
                    strGlobalSecurityKey = locFarm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] as String;
                    if (String.IsNullOrEmpty(strGlobalSecurityKey))
                    {
                        //By default, a new random key of this farm, kept in the farm properties
                        locFarm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] = Guid.NewGuid().ToString("N");
                        // Persisting the new value means later reads get this same secret instead
                        // of generating another one.
                        locFarm.Update();
                        strGlobalSecurityKey = locFarm.Properties["__TIBCO_GLOBAL_SECURITY_KEY__"] as String;
                    }
                }
                catch (Exception)
                {
                }
                // Reached when the farm property could not be read or written. The fixed fallback
                // keeps the derived key non-empty and the same across such calls.
                if (String.IsNullOrEmpty(strGlobalSecurityKey))
                {
                    //By default
                    strGlobalSecurityKey = "<GLOBAL_SECURITY_KEY>";
                }
                return  UtilEncryption.EncryptSHA1(strGlobalSecurityKey);
            }
        }

        #region EMS Server App Config By Root
        /// <summary>
        /// Add (and save in database) the Ems server configuration information for the web application root site.
        /// This API will create a new EMS server configuration information item for the root site. 
        /// All users will use this new info as the default EMS server application configuration.
        /// Administration permissions are required to call this API.
        /// </summary>
        /// <param name="sharePointURL">The root site URL for access.</param>
        /// <param name="emsConfig">The new EMS server application configuration information.</param>
        public void AddEMSServerConfigInfo4RootWeb(string sharePointURL, EMSConfig emsConfig)
        {
            // Overwrites any existing root-web config. Passwords are encrypted with
            // GlobalSecurityKey before the XML goes into RootWeb.AllProperties.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {                
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        // The SPSite is created inside the elevated delegate because only objects
                        // created there run under the elevated account.
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            //connect to root web
                            site.OpenWeb("").Dispose();

                            // GlobalSecurityKey is read inside the delegate, so any farm update it
                            // makes also runs elevated.
                            site.RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY] = emsConfig.SerializeToXMLstring(GlobalSecurityKey);
                            site.RootWeb.Update();
                        }
                    });
                // Runs the delegate synchronously. Exceptions thrown inside it surface here and
                // reach the catch below.
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                // Only the message survives the rethrow. The original stack is kept only in the
                // log lines written just above.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Delete (from database) the EMS server configuration information for the web application root site.
        /// This API will delete the configured EMS server configuration information item for the root site. 
        /// The alternative is each user will use the default EMS server application configuration information (if there is).
        /// Administration permissions are required to call this API.
        /// At the same time, this API will also delete all destination names on site list level and web level.
        /// </summary>
        /// <param name="sharePointURL">The root site URL for access.</param>
        public void DeleteEMSServerConfigInfo4RootWeb(string sharePointURL, EMSConfig emsConfig)
        {
            // Clears the root-web config. Only if that key existed, it then walks every web in the
            // site collection: all destination keys are cleared on every list, and the event
            // handlers for all event types are unregistered. When the root key is absent, nothing
            // is changed.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {                
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            if (site.RootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                            {
                                //Delete EMS server application configuration
                                site.RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY] = null;
                                site.RootWeb.Update();

                                //delete all the other destination name if there is
                                SPWebCollection allWebs = site.AllWebs;
                                SPListCollection allLists;
                                List<Guid> lsListID;
                                SPList nextList;
                                bool hasDestinationNameInList;
                                IRegisterEventHandleManager manager;
                                // site.AllWebs includes the root web. Each SPWeb it yields is
                                // opened for this loop and disposed at the end of its pass.
                                foreach (SPWeb every in allWebs)
                                {
                                    //process all webs and related lists and delete all destination names
                                    allLists = every.Lists;
                                    // List IDs are copied first so that the updates and
                                    // unregistering below do not run while every.Lists is being
                                    // enumerated.
                                    lsListID = new List<Guid>();
                                    foreach (SPList eachList in allLists)
                                    {
                                        lsListID.Add(eachList.ID);
                                    }
                                    foreach (Guid guid in lsListID)
                                    {
                                        // Each list is fetched again by ID, giving a fresh SPList
                                        // object for the updates.
                                        nextList = every.Lists[guid];
                                        hasDestinationNameInList = false;
                                        foreach (String eachKey in EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEYS)
                                        {
                                            // All four destination keys are checked, so both the
                                            // topic and queue forms of both notification types are
                                            // cleared.
                                            if (nextList.RootFolder.Properties.ContainsKey(eachKey))
                                            {
                                                nextList.RootFolder.Properties[eachKey] = null;
                                                hasDestinationNameInList = true;
                                            }
                                        }
                                        // The folder is written only when a key was actually
                                        // cleared, avoiding an Update for every list.
                                        if (hasDestinationNameInList)
                                            nextList.RootFolder.Update();
                                        //unregister bw event handle
                                        manager = new RegisterEventHandleManager();
                                        // Runs for every list, whether or not it held a
                                        // destination key.
                                        manager.unregister4List(nextList, WCFConstants.GetAllEventTypes());
                                    }                                
                                    // Nothing taken from this web may be used after it is disposed
                                    // here.
                                    every.Dispose();
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Get (from database) the EMS server default configuration information for the web application root site.
        /// If this site EMS server configuration information did not exist, a null object will be returned.
        /// </summary>
        /// <param name="sharePointURL">The root site URL for access.</param>
        /// <returns>The configured EMS server application configuration information for corresponding request.</returns> 
        public EMSConfig GetEMSServerConfigInfoByKey4RootWeb(string sharePointURL)
        {
            // Stays null when the root web has no config. It is set inside the delegate and read
            // after the delegate returns.
            EMSConfig emsConfigValue = null;
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            if (site.RootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                            {
                                // Because RestoreEMSConfigByXML never returns null, a present key
                                // always yields a config, with default fields if the XML could not
                                // be read.
                                string emsConfigXML = site.RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY].ToString();
                                //Deserialize EMS server application configuration object by XML 
                                emsConfigValue = EMSConfig.RestoreEMSConfigByXML(emsConfigXML, GlobalSecurityKey);
                            }
                        }
                    });

                SPSecurity.RunWithElevatedPrivileges(myCode);

            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return emsConfigValue;
        }

        #endregion

        #region EMS Server App Config By Web
        #region "EMS Server App Config By Web"
        /// <summary>
        /// Get the SPWeb object which could access context
        /// </summary>
        /// <param name="spSite">the SPSite object</param>
        /// <param name="useGUID">A flag which determines if use webTag passed in as GUID to locate the web </param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the webTag list</param>
        /// <returns>Return the target SPWeb object.</returns>
        private SPWeb getSPWebByWebTag(SPSite spSite, bool useGUID, string webTag)
        {
            // Returns an opened SPWeb that the caller must dispose, or null when the site or tag
            // is null. With useGUID the tag must parse as a GUID; otherwise the FormatException is
            // logged and rethrown as a plain Exception.
            SPWeb everyWeb = null;
            try
            {
                if (spSite == null || webTag == null)
                {
                    return null;
                }

                if (useGUID)
                {
                    Guid webTagGUID = new Guid(webTag);
                    everyWeb = spSite.OpenWeb(webTagGUID);
                }
                else
                {
                    //Solve the shared root web issue        
                    if (webTag.StartsWith("/"))
                    {
                        // OpenWeb treats a path with a leading slash as server-relative and one
                        // without as relative to the site collection. So "/sub" is opened as "sub"
                        // under this site collection.
                        webTag = webTag.Substring(1);
                    }
                    // An empty tag opens the site collection's root web.
                    everyWeb = spSite.OpenWeb(webTag);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return everyWeb;
        }
        #endregion

        #endregion

        #region EMS Server App Config By List
        #region "EMS Server App Config By List"
        /// <summary>
        /// Get the SPList object which could access context
        /// </summary>
        /// <param name="spWeb">the SPWeb object</param>
        /// <param name="useGUID">A flag which determines if use webTag passed in as GUID to locate the web </param>
        /// <param name="listTag">The ID of the list which is GUID or title depens on useGUID value.</param>
        /// <returns>Return the target SPList object.</returns>
        private SPList getSPListByListTag(SPWeb spWeb, bool useGUID, string listTag)
        {
            // Returns null only for a null web or tag. A title or GUID that matches no list makes
            // the indexer throw, which is logged and rethrown.
            SPList everyList = null;
            try
            {
                if (spWeb == null || listTag == null)
                {
                    return null;
                }

                if (useGUID)
                {
                    Guid listTagGUID = new Guid(listTag);
                    everyList = spWeb.Lists[listTagGUID];
                }
                else
                {
                    // Without useGUID the tag is matched against list titles.
                    everyList = spWeb.Lists[listTag];
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return everyList;
        }
        #endregion
        #endregion
        #endregion

        #region "EMS Server App Config Management: [listTagID, [e1, e2,...]]"

        #region "EMS Sever App Config By Web"

        #region "Save"
        /// <summary>
        /// Add (and save in database) the Ems server configuration information for certain web.
        /// This API will create a new EMS server configuration information item for the appointed SharePoint site ID. 
        /// All users will use this new info as the default EMS server application configuration.
        /// Administration permissions are required to call this API.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag passed in as GUID to locate the web </param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the webTag list</param>
        /// <param name="emsConfig">The new EMS server application configuration information.</param>
        public void AddEMSServerConfigInfo4Web(string sharePointURL, bool useGUID, string webTag, EMSConfig emsConfig)
        {
            // Overwrites any web-level config on the web found by webTag. A lookup failure aborts
            // before anything is written.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            // The using disposes the web opened by getSPWebByWebTag once the write
                            // is done.
                            using (everyWeb)
                            {
                                everyWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY] = emsConfig.SerializeToXMLstring(GlobalSecurityKey);
                                everyWeb.Update();
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Delete(from database) the SharePoint site EMS server configuration information.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag passed in as GUID to locate the web </param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the webTag list</param>
        public void DeleteEMSServerConfigInfo4Web(string sharePointURL, bool useGUID, string webTag, EMSConfig emsConfig)
        {
            // Clears only this web's config key. Lists on the web keep their own config and
            // destination names, unlike the root-web delete.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                            {
                                everyWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY] = null;
                                everyWeb.Update();
                            }

                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Get"
        /// <summary>
        /// Get the EMS server configuration information for certain web.
        /// This API will try to locate the EMS server configuration information item for the appointed web level. 
        /// If this site web level EMS server configuration information did not exist, a null object will be returned.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag passed in as GUID to locate the web </param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the webTag list</param>
        /// <returns>The configured EMS server application configuration information for corresponding request.</returns>
        public EMSConfig GetEMSServerConfigInfoByKey4Web(string sharePointURL, bool useGUID, string webTag)
        {
            // Returns only the web's own config. When the key is absent the result is null, with
            // no fallback to the root web.
            EMSConfig emsConfigValue = null;
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;

                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                            {
                                string emsConfigXML = everyWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY].ToString();
                                //Deserialize EMS server application configuration object by XML 
                                emsConfigValue = EMSConfig.RestoreEMSConfigByXML(emsConfigXML, GlobalSecurityKey);
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return emsConfigValue;
        }
        #endregion

        #endregion

        #region "EMS Sever App Config By List"

        #region "Save"
        /// <summary>
        /// Add ( and save in database) the EMS server configuration information for certain site list level configuration information. 
        /// This API will create a new EMS server configuration information item for the appointed site list. 
        /// All users will use this new info as the default EMS server application configuration for the appointed site list.
        /// Administration permissions are required to call this API.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the EMS config list.</param>
        /// <param name="listTag">The ID of the list which is GUID or title depends on useGUID value.</param>
        /// <param name="emsConfig">The new EMS server application configuration information for the appointed site list</param>
        public void AddEMSServerConfigInfo4List(string sharePointURL, bool useGUID, string webTag, string listTag, EMSConfig emsConfig)
        {
            // The config goes into the list's root folder properties, not the web's, under the
            // same EMS_CONFIG_KEY name.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            // using accepts a null web, and the null check below then skips the
                            // body without writing anything.
                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                // useGUID applies to the list tag as well, so a GUID web tag needs
                                // a GUID list tag.
                                SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);
                                spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_KEY] = emsConfig.SerializeToXMLstring(GlobalSecurityKey);
                                spList.RootFolder.Update();
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }

        #endregion

        #region "Delete"
        /// <summary>
        /// Delete (from database) its EMS server configuration information.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web. </param>
        /// <param name="listTag">The ID of the list.</param>
        public void DeleteEMSServerConfigInfo4List(string sharePointURL, bool useGUID, string webTag, string listTag, EMSConfig emsConfig)
        {
            // Clears the list's config key only. Its destination names are kept.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);

                                //Check to see if EMS server config item has been there or not
                                if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                                {
                                    //Delete EMS server application configuration
                                    spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_KEY] = null;
                                    spList.RootFolder.Update();
                                }
                            }

                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Get"
        /// <summary>
        /// Fetch the EMS server configuration information for certain list level configuration information. 
        /// This API will try to locate the EMS server configuration information item for the appointed site list level. 
        /// If there is no site list level specific EMS server application configuration information, 
        /// the site level default EMS server application configuration information will be used as a backup. 
        /// If the site level EMS server application configuration information is null,
        /// the root site level default EMS server application configuration information will be used as backup. 
        /// If this site web level EMS server configuration information did not exist, a null object will be returned.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the EMS config list.</param>
        /// <param name="listTag">The ID of the list which is GUID or title depens on useGUID value.</param>
        /// <returns>The configured EMS server application configuration information for corresponding request.</returns>       
        public EMSConfig GetEMSServerConfigInfoByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag)
        {
            // Reads only the list root folder. When the key is absent the result is null, without
            // consulting the web or root-web config.
            EMSConfig emsConfigValue = null;
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);

                                if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                                {
                                    // The cast requires a string value. Anything else stored under
                                    // the key throws InvalidCastException, which is caught and
                                    // rethrown below.
                                    string emsConfigXML = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_KEY]);
                                    //Deserialize EMS server application configuration object by XML 
                                    emsConfigValue = EMSConfig.RestoreEMSConfigByXML(emsConfigXML, GlobalSecurityKey);
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return emsConfigValue;
        }
        #endregion

        #endregion

        #endregion

        #region "EMS Server App Config Management: [destination]"

        #region "EMS Sever App Config By List"

        #region "Save"
        /// <summary>
        /// Save destination name for certain list level. This API can save event handler
        /// destination and data refreshment destination name simultaneously.
        /// If the listTag is empty, all lists's destination names on this web will be added.
        /// In this scenario,no matter they are hidden lists or not this API will decide how to add.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the EMS config list.</param>
        /// <param name="listTag">The ID of the list which is GUID or title depens on useGUID value.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="destinationName">The destination name which would be either topic name or queue name decided by connectionFactoryType value.</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        public void AddEMSDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, String notificationType, string destinationName, String connectionFactoryType)
        {
            // Applies one destination name per call. A null listTag applies it to every visible
            // list on the web and skips hidden lists. An empty listTag is not treated as batch; it
            // goes to the single-list lookup.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        // Checked inside the delegate, so the exception reaches the outer catch
                        // and is logged there a second time. Only null is rejected; an empty name
                        // is stored as given.
                        if (destinationName == null)
                        {
                            LogManagement.WriteLine("The destination name can't be empty!", LogLevel.ERROR, LOG_MODEL_NAME);
                            throw new Exception("The destination name can't be empty!");
                        }

                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                if (listTag != null)
                                {
                                    SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);
                                    // Writing one key also clears its topic/queue counterpart; see
                                    // UpdateDestinationName4List.
                                    UpdateDestinationName4List(spList, notificationType, destinationName, connectionFactoryType);
                                }
                                else
                                {
                                    //When listTag is null or empty, doing batch operation for all lists on this web
                                    SPListCollection lists = everyWeb.Lists;
                                    if (lists != null && lists.Count > 0)
                                    {
                                        foreach (SPList spl in lists)
                                        {
                                            //update all visible list with destination name
                                            if (!spl.Hidden)
                                                UpdateDestinationName4List(spl, notificationType, destinationName, connectionFactoryType);
                                        }
                                    }
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Update Destination Name"
        /// <summary>
        /// Update destination name for certain list. 
        /// </summary>
        /// <param name="spList">the spList object.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="destinationName">The destination name which would be either topic name or queue name decided by connectionFactoryType value.</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        private void UpdateDestinationName4List(SPList spList, String notificationType, string destinationName, String connectionFactoryType)
        {
            // Keeps at most one destination per notification type on a list: setting the topic
            // name clears the queue name, and the reverse. Example: "EventHandler" with "Topic"
            // writes the topic.key.eventhandle key and clears the queue.key.eventhandle key.
            try
            {
                //To decide need to change destination name or not on certain list
                string mutualExclusionDestinationKey;
                string emsConfigKey4DestinationName = GetDestinationKeyByConnectionFactoryType(notificationType, connectionFactoryType, out mutualExclusionDestinationKey);

                // The new key is set before the counterpart is cleared. The single Update below
                // persists both changes together.
                spList.RootFolder.Properties[emsConfigKey4DestinationName] = destinationName;
                if (spList.RootFolder.Properties.ContainsKey(mutualExclusionDestinationKey))
                {
                    //delete the mutual exclusion key if there is
                    spList.RootFolder.Properties[mutualExclusionDestinationKey] = null;
                }

                spList.RootFolder.Update();
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Delete destination name from certain list level by specified condition (notification and connection factory type) . 
        /// If the listTag is empty, all lists web level will do the same thing.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web. </param>
        /// <param name="listTag">The ID of the list.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        public void DeleteEMSDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, String notificationType, String connectionFactoryType)
        {
            // Clears only the key for the given notification and factory type; the opposite
            // factory key stays. With a null listTag it runs on every list on the web, hidden ones
            // included.
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                if (listTag != null)
                                {
                                    SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);
                                    //Check to see if EMS server destination name at this list has been there or not
                                    DeleteDestinationName4List(spList, notificationType, connectionFactoryType);
                                }
                                else
                                {
                                    //When listTag is null or empty, doing batch operation for all lists on this web
                                    SPListCollection lists = everyWeb.Lists;
                                    if (lists != null && lists.Count > 0)
                                    {
                                        foreach (SPList spl in lists)
                                        {
                                            DeleteDestinationName4List(spl, notificationType, connectionFactoryType);
                                        }
                                    }
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Get the key for saving destination name
        /// </summary>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        /// <param name="mutualExclusionDestinationKey">The key used to double-check mutual exclusiona and cleanup if there is</param>
        /// <returns>
        /// The key used to save destination name on rootFolder properties.
        /// </returns>
        private string GetDestinationKeyByConnectionFactoryType(String notificationType, String connectionFactoryType, out String mutualExclusionDestinationKey)
        {
            // Matching is exact and case-sensitive. Any factory type other than exactly "Topic"
            // maps to the queue key, including "Queue", "queue" and "TopicConnectionFactory". Null
            // inputs or an unknown notification type return "" with an empty counterpart key.
            mutualExclusionDestinationKey = "";

            if (notificationType == null || connectionFactoryType == null)
                return "";
            string emsConfigKey4DestinationName = "";
            // Example: ("RefreshData", "Topic") returns the topic.key.refreshdata key, and the
            // counterpart is the queue.key.refreshdata key.
            if (EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER.Equals(notificationType))
            {
                if (EMSConfig.ConnectionFactoryType_Topic.Equals(connectionFactoryType))
                {
                    emsConfigKey4DestinationName = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC;
                    mutualExclusionDestinationKey = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE;
                }
                else
                {
                    emsConfigKey4DestinationName = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE;
                    mutualExclusionDestinationKey = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC;
                }
            }
            else if (EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA.Equals(notificationType))
            {
                if (EMSConfig.ConnectionFactoryType_Topic.Equals(connectionFactoryType))
                {
                    emsConfigKey4DestinationName = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC;
                    mutualExclusionDestinationKey = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE;
                }
                else
                {
                    emsConfigKey4DestinationName = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE;
                    mutualExclusionDestinationKey = EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC;
                }
            }
            else
            {
                return "";
            }

            return emsConfigKey4DestinationName;
        }

        /// <summary>
        /// delete destination name on certain list specified by condition (notification and connection factory type)
        /// </summary>
        /// <param name="spList">the spList object.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        private void DeleteDestinationName4List(SPList spList, String notificationType, String connectionFactoryType)
        {
            // Writes to the folder only when the key exists, so lists without it are left
            // untouched.
            try
            {
                //delete destination name in list
                string mutualExclusionDestinationKey;
                string emsConfigKey4DestinationName = GetDestinationKeyByConnectionFactoryType(notificationType, connectionFactoryType, out mutualExclusionDestinationKey);

                if (spList.RootFolder.Properties.ContainsKey(emsConfigKey4DestinationName))
                {
                    spList.RootFolder.Properties[emsConfigKey4DestinationName] = null;
                    spList.RootFolder.Update();
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// delete destination name on certain list specified by condition (notification and connection factory type)
        /// </summary>
        /// <param name="spList">the spList object.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        private void DeleteDestinationName4List(SPList spList, String notificationType)
        {
            // Clears only the topic-form key of the given notification type. Queue-form keys are
            // left as they are, and any other notification type changes nothing.
            try
            {
                //delete destination name in list
                if (EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER.Equals(notificationType))
                {
                    if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC))
                    {
                        spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC] = null;
                        spList.RootFolder.Update();
                    }
                }
                else if (EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA.Equals(notificationType))
                {
                    if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC))
                    {
                        spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC] = null;
                        spList.RootFolder.Update();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region "Get"
        /// <summary>
        /// Fetch the destination name for certain list level and specifed condition (notification and connection factory type) . 
        /// This API will try to locate the destination name list level. 
        /// If this list level destination name for now did not exist, this API will return a empty string.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the EMS config list.</param>
        /// <param name="listTag">The ID of the list which is GUID or title depens on useGUID value.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <param name="connectionFactoryType">The connection factory type could be "TopicConnectionFactory" or "QueueConnectionFactory"</param>
        /// <returns>The configured EMS server named destination for corresponding request.</returns>       
        public string GetEMSDestinationNameByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag, String notificationType, String connectionFactoryType)
        {
            // Stays null, not an empty string, when the list has no such key.
            string destinationName = null;
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                // There is no batch mode here; exactly one list is looked up.
                                SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);

                                string mutualExclusionDestinationKey;
                                string emsConfigKey4DestinationName = GetDestinationKeyByConnectionFactoryType(notificationType, connectionFactoryType, out mutualExclusionDestinationKey);

                                if (spList.RootFolder.Properties.ContainsKey(emsConfigKey4DestinationName))
                                {
                                    destinationName = (string)(spList.RootFolder.Properties[emsConfigKey4DestinationName]);
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return destinationName;
        }
        /// <summary>
        /// Fetch the destination configuration which contains both destination name and connector factory type.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <param name="useGUID">A flag which determines if use webTag and listTag passed in as GUID to locate the web and list.</param>
        /// <param name="webTag">The ID of the web which is GUID format or relative URL in term of site path to determine where is the EMS config list.</param>
        /// <param name="listTag">The ID of the list which is GUID or title depens on useGUID value.</param>
        /// <param name="notificationType">The notification type could be 0:"Event Handler", 1:"Refresh Data".</param>
        /// <returns>The configured EMS server named destination configuration for corresponding request.</returns>   
        public string[] GetEMSDestinationConfigByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag, String notificationType)
        {
            // The result is [factory type, destination name], and both stay "" when nothing
            // matches. The topic key is checked first, so it wins when both exist. Example: a list
            // holding only the queue.key.eventhandle key with "q1" yields ["Queue", "q1"] for
            // "EventHandler".
            string[] destinationConfig = new string[2];
            destinationConfig[0] = "";
            destinationConfig[1] = "";
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                SPList spList = getSPListByListTag(everyWeb, useGUID, listTag);

                                if (EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER.Equals(notificationType))
                                {
                                    if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC))
                                    {
                                        destinationConfig[0] = WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC;
                                        destinationConfig[1] = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC]);
                                    }
                                    else if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE))
                                    {
                                        destinationConfig[0] = WCFConstants.CONNECTION_FACTORY_TYPE_QUEUE;
                                        destinationConfig[1] = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE]);
                                    }
                                }
                                else if (EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA.Equals(notificationType))
                                {
                                    if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC))
                                    {
                                        destinationConfig[0] = WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC;
                                        destinationConfig[1] = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC]);
                                    }
                                    else if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE))
                                    {
                                        destinationConfig[0] = WCFConstants.CONNECTION_FACTORY_TYPE_QUEUE;
                                        destinationConfig[1] = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE]);
                                    }
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return destinationConfig;
        }
        #endregion

        #endregion

        #region "EMS Sever App Config By Web"
        /// <summary>
        /// Get config page destination name
        /// </summary>
        public List<string[]> GetEMSDestinationNameByWeb(string sharePointURL, bool useGUID, string webTag, string notificationType, string connectionFactoryType)
        {
            // Produces one row per list on the web, hidden ones included, whose name for the given
            // type is not blank: [list ID, title, destination name, notification type]. Names that
            // are empty or only whitespace are left out.
            List<string[]> lsDestinationName = new List<string[]>();
            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            SPWeb everyWeb = null;
                            everyWeb = getSPWebByWebTag(site, useGUID, webTag);

                            using (everyWeb)
                            if (everyWeb != null)
                            {
                                SPListCollection allLists = everyWeb.Lists;
                                if (allLists != null && allLists.Count > 0)
                                {
                                    String destinationName, emsConfigKey4DestinationName, mutualExclusionDestinationKey;
                                    String[] messageLine;
                                    foreach (SPList spl in allLists)
                                    {
                                        destinationName = null;
                                        emsConfigKey4DestinationName = GetDestinationKeyByConnectionFactoryType(notificationType, connectionFactoryType, out mutualExclusionDestinationKey);
                                        if (spl.RootFolder.Properties.ContainsKey(emsConfigKey4DestinationName))
                                        {
                                            destinationName = (string)(spl.RootFolder.Properties[emsConfigKey4DestinationName]);
                                        }

                                        if (destinationName != null && destinationName.Trim().Length > 0)
                                        {
                                            messageLine = new String[4];
                                            // Guid.ToString() gives the hyphenated 36-character
                                            // form.
                                            messageLine[0] = spl.ID.ToString();
                                            messageLine[1] = spl.Title;
                                            messageLine[2] = destinationName;
                                            messageLine[3] = notificationType;
                                            lsDestinationName.Add(messageLine);
                                        }
                                    }
                                }
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return lsDestinationName;
        }
        #endregion

        #region "EMS Sever App Config By SiteCollection"
        /// <summary>
        /// Inspect all lists on all Webs to see if there is any destination name on list level.
        /// If there is, add this list to the object list.
        /// </summary>
        /// <param name="sharePointURL">The root SharePoint site for access.</param>
        /// <returns>All discovered lists which has destinaiton name.</returns>       
        public List<string[]> GetEMSDestinationNameBySiteCollection(string sharePointURL, List<String> lsNotificationType)
        {
            // Rows have the same shape as in GetEMSDestinationNameByWeb, and a list can yield two
            // rows, one per notification type. A null lsNotificationType includes both types. Only
            // the topic-form keys are read.
            List<string[]> lsDestinationName = new List<string[]>();

            SPSecurity.CodeToRunElevated myCode = null;
            try
            {
                if (myCode == null)
                    myCode = new SPSecurity.CodeToRunElevated(delegate()
                    {
                        using (SPSite site = new SPSite(sharePointURL))
                        {
                            // AllWebs includes the root web. Each web is disposed after its lists
                            // have been read.
                            SPWebCollection allWebs = site.AllWebs;
                            SPListCollection allLists;
                            String destinationName;
                            String[] messageLine;
                            foreach (SPWeb everyWeb in allWebs)
                            {
                                //loop all lists and get all destination names in all lists
                                allLists = everyWeb.Lists;
                                if (allLists != null && allLists.Count > 0)
                                {
                                    foreach (SPList spl in allLists)
                                    {
                                        //First, retrieve destination name for 'Event Handler'
                                        //notification type
                                        destinationName = null;

                                        if ((lsNotificationType == null || lsNotificationType.Contains(EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER))
                                            && spl.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC))
                                        {
                                            destinationName = (string)(spl.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC]);
                                            //Add one line history destination name
                                            if (destinationName != null && destinationName.Trim().Length > 0)
                                            {
                                                messageLine = new String[4];
                                                messageLine[0] = spl.ID.ToString();
                                                messageLine[1] = spl.Title;
                                                messageLine[2] = destinationName;
                                                messageLine[3] = EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER;
                                                lsDestinationName.Add(messageLine);
                                            }
                                        }
                                        // Checked independently of the event-handler block rather
                                        // than as an else, so both rows can be added for the same
                                        // list.
                                        if ((lsNotificationType == null || lsNotificationType.Contains(EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA))
                                            && spl.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC))
                                        {
                                            destinationName = (string)(spl.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC]);
                                            //Add one line history destination name
                                            if (destinationName != null && destinationName.Trim().Length > 0)
                                            {
                                                messageLine = new String[4];
                                                messageLine[0] = spl.ID.ToString();
                                                messageLine[1] = spl.Title;
                                                messageLine[2] = destinationName;
                                                messageLine[3] = EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA;                                               
                                                lsDestinationName.Add(messageLine);
                                            }
                                        }
                                    }
                                }
                                everyWeb.Dispose();
                            }
                        }
                    });
                SPSecurity.RunWithElevatedPrivileges(myCode);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, LOG_MODEL_NAME);
                LogManagement.WriteLine(ex.Source, LogLevel.ERROR, LOG_MODEL_NAME);
                throw new Exception(ex.Message);
            }
            return lsDestinationName;
        }
        #endregion

        #endregion
    }
}
