/*
 * Removes the configuration this tool stores in SharePoint across every site collection of the
 * local farm. PurgeAllBWConfigurationToolData first calls
 * GetAllSPSiteFromLocalFarmAndPurgeJMSConfiguration, which runs elevated, clears the EMS entry on
 * each root web and returns the still-open SPSite objects. A second elevated pass then visits
 * every web and non-hidden list. It nulls the EMS destination properties and deletes matching
 * event receivers, clears counted HTTP destination properties through DeleteHttpDestinations, and
 * saves a root folder only when something was found. The outcome is returned as a string, and
 * exceptions are not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.PowerShell
{
    public class PurgeBWConfigurationToolDataService
    {
        /// <summary>
        /// The notification entry that step 2.3 checks alongside the four event types. Its value
        /// comes from HttpConfig.
        /// </summary>
        public static string NOTIFICATION_EVENT_TYPE_DRP_VALUE = HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA;
        /// <summary>
        /// The event types whose HTTP destination properties step 2.2 clears. CleanUpEventReceivers
        /// uses RegisterEventHandleManager's own array instead.
        /// </summary>
        public static string[] EVENT_TYPE_ARRAY = new string[] { "ItemAdded", "ItemUpdated", "ItemDeleted", "ItemDeleting" };


        /// <summary>
        /// Runs elevated over every web application of the local farm's web services, skipping
        /// Central Administration. For each site collection it nulls the root web's EMS config
        /// property, saves the root web, and adds the SPSite to the result. The sites are returned
        /// still open, and PurgeAllBWConfigurationToolData disposes them. Any error is logged and
        /// replaced by a generic exception. Root webs saved before the error stay cleared.
        /// </summary>
        private List<SPSite> GetAllSPSiteFromLocalFarmAndPurgeJMSConfiguration()
        {
            SPSecurity.CodeToRunElevated SPAdminCode = null;
            {
                List<SPSite> lsAllSpSites = new List<SPSite>();
                try
                {
                    if (SPAdminCode == null)
                    {
                        SPAdminCode = delegate()
                        {
                            SPServiceCollection services = SPFarm.Local.Services;
                            foreach (SPService service in services)
                            {
                                if (service is SPWebService)
                                {
                                    SPWebService webService = service as SPWebService;
                                    foreach (SPWebApplication webApp in webService.WebApplications)
                                    {
                                        //skip the uneceesary calculation for it's Administration WebApplication
                                        if (!(webApp is SPAdministrationWebApplication))
                                        {
                                            SPSiteCollection siteColl = webApp.Sites;
                                            foreach (SPSite site in siteColl)
                                            {
                                                if (site.RootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                                                {
                                                    site.RootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY] = null;
                                                    site.RootWeb.Update();
                                                }

                                                lsAllSpSites.Add(site);
                                            }
                                        }
                                    }
                                }

                            }

                        };
                    }
                    // The delegate runs under the application pool identity. This lets it read
                    // farm services and update root webs regardless of the caller's rights.
                    SPSecurity.RunWithElevatedPrivileges(SPAdminCode);

                }
                catch (Exception e)
                {
                    LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Common DLL");
                    LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Common DLL");
                    throw new Exception("Can't get SharePoint Web Application Information!");
                }

                return lsAllSpSites;
            }
        }

        /// <summary>
        /// Returns true only when the receiver's event type name is in lsEventType and its assembly
        /// name starts with EVENT_HANDLER_ASSEMBLE_NAME_HEAD and ends with
        /// EVENT_HANDLER_ASSEMBLE_NAME_TAIL. Receivers from other assemblies are therefore kept,
        /// even for the same event types.
        /// </summary>
        private bool IsDeletedByFilteringEventReceiverByEventTypeAssemblyName(SPEventReceiverDefinition eventReceivers, List<string> lsEventType)
        {
            bool returnContent = false;

            if (lsEventType.Contains(eventReceivers.Type.ToString())
                && eventReceivers.Assembly.ToString().StartsWith(RegisterEventHandleManager.EVENT_HANDLER_ASSEMBLE_NAME_HEAD)
                && eventReceivers.Assembly.ToString().EndsWith(RegisterEventHandleManager.EVENT_HANDLER_ASSEMBLE_NAME_TAIL))
            {
                returnContent = true;
            }

            return returnContent;
        }

        // HttpConfigManagement stores the n-th HTTP listener under <key><n> and their number under <key>.Count
        private void DeleteHttpDestinations(SPList list, string key)
        {
            // Convert.ToInt32 turns a missing, null count into 0, so the loop does nothing. With a
            // count of 2 it clears key1 and key2 and then key.Count.
            int count = Convert.ToInt32(list.RootFolder.Properties[key + ".Count"]);
            for (int i = 1; i <= count; i++)
            {
                list.RootFolder.Properties[key + i] = null;
            }
            // Nothing is saved here; the caller persists the change with RootFolder.Update.
            list.RootFolder.Properties[key + ".Count"] = null;
        }

        /// <summary>
        /// Deletes every receiver on the list that the filter matches and returns whether any were
        /// deleted. The walk runs from the last index down because Delete removes the item from the
        /// collection, which would shift later indexes in a forward loop.
        /// </summary>
        private bool CleanUpEventReceivers(SPList list)
        {
            bool returnContent = false;
            List<string> eventTypeList = new List<string>();
            eventTypeList.AddRange(RegisterEventHandleManager.EVENT_TYPE_ARRAY);

            for (int i = list.EventReceivers.Count - 1; i >= 0; i--)
            {
                if (IsDeletedByFilteringEventReceiverByEventTypeAssemblyName(list.EventReceivers[i], eventTypeList))
                {
                    list.EventReceivers[i].Delete();
                    returnContent = true;
                }
            }

            return returnContent;
        }


        /// <summary>
        /// Returns "Success", a notice when no site collections were found, or the message of any
        /// exception that occurred.
        /// </summary>
        public string PurgeAllBWConfigurationToolData()
        {
            StringBuilder returnMsg = new StringBuilder("Success");
            try
            {
                // 1. Get All SPSite collections ,which is wanted to deleted the JMS Configuration.
                SPSecurity.CodeToRunElevated SPAdminCode = null;
                {
                    // By the time this call returns, the root-web EMS entries are already cleared
                    // and saved, before any list is touched.
                    List<SPSite> lsAllSpSites = GetAllSPSiteFromLocalFarmAndPurgeJMSConfiguration();
                    if (lsAllSpSites != null && lsAllSpSites.Count > 0)
                    {
                        if (SPAdminCode == null)
                        {
                            SPAdminCode = delegate()
                                {
                                    foreach (SPSite spSite in lsAllSpSites)
                                    {
                                        // 2. to delete the configuration for all lists under this SPWebCollection.	
                                        SPWebCollection spWebCollection = spSite.AllWebs;
                                        foreach (SPWeb spWeb in spWebCollection)
                                        {
                                            SPListCollection spLists = spWeb.Lists;

                                            if (spLists != null && spLists.Count > 0)
                                            {
                                                for (int i = spLists.Count - 1; i >= 0; i--)
                                                {
                                                    var list = spLists[i];

                                                    // EPT-21028, Do not support to the hidden list.
                                                    if (!list.Hidden)
                                                    {

                                                        // 2.0 to indentify if to open the judge , default value is  False.
                                                        bool isDeleted = false;

                                                        // 2.1 to delete the specification EMS Configuration.
                                                        foreach (string emsConfigKey in EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEYS)
                                                        {
                                                            // Properties are set to null rather than removed.
                                                            // isDeleted records that the root folder has to be
                                                            // saved.
                                                            if (list.RootFolder.Properties.ContainsKey(emsConfigKey))
                                                            {
                                                                list.RootFolder.Properties[emsConfigKey] = null;
                                                                isDeleted = true;
                                                            }

                                                            CleanUpEventReceivers(list);
                                                        }

                                                        // 2.2 to delete the specification HTTP Configuration for all Event Type
                                                        // configurations.
                                                        foreach (string eventType in EVENT_TYPE_ARRAY)
                                                        {
                                                            // HTTP keys follow the pattern HTTP_CONFIG_KEY.<list
                                                            // title>.<event type>. For a list titled Tasks and
                                                            // the ItemAdded event, the count key is
                                                            // <HTTP_CONFIG_KEY>.Tasks.ItemAdded.Count, and the
                                                            // destinations are ...ItemAdded1 upward. A list
                                                            // without the count key is left alone.
                                                            if (list.RootFolder.Properties.ContainsKey(HttpConfig.HTTP_CONFIG_KEY
                                                                                               + "." + list.Title + "." + eventType + ".Count"))
                                                            {
                                                                DeleteHttpDestinations(list, HttpConfig.HTTP_CONFIG_KEY
                                                                                               + "." + list.Title + "." + eventType);

                                                                isDeleted = true;
                                                            }
                                                        }

                                                        // 2.3 to delete the specification HTTP Configuration only for 
                                                        // notification configuration.
                                                        if (list.RootFolder.Properties.ContainsKey(HttpConfig.HTTP_CONFIG_KEY
                                                                                                + "." + list.Title + "." + NOTIFICATION_EVENT_TYPE_DRP_VALUE + ".Count"))
                                                        {
                                                            DeleteHttpDestinations(list, HttpConfig.HTTP_CONFIG_KEY
                                                                                           + "." + list.Title + "." + NOTIFICATION_EVENT_TYPE_DRP_VALUE);

                                                            isDeleted = true;
                                                        }

                                                        // One Update per list saves all the property changes
                                                        // from steps 2.1 to 2.3. Lists where nothing was
                                                        // found are not written.
                                                        if (isDeleted)
                                                        {
                                                            list.RootFolder.Update();
                                                        }
                                                    }
                                                }

                                            }
                                            // AllWebs hands out a new SPWeb for each item, so each
                                            // web is disposed once its lists are processed.
                                            spWeb.Dispose();
                                        }

                                        // The sites opened in step 1 are disposed here, which ends
                                        // the ownership handed over by
                                        // GetAllSPSiteFromLocalFarmAndPurgeJMSConfiguration.
                                        spSite.Dispose();
                                    }

                                };
                        }
                        // An exception thrown inside the delegate propagates out of
                        // RunWithElevatedPrivileges to the catch below, which turns it into the
                        // returned message.
                        SPSecurity.RunWithElevatedPrivileges(SPAdminCode);
                    }
                    else
                    {
                        // Reached when step 1 found no site collections at all.
                        returnMsg = new StringBuilder("There was not any Contoso ActiveMatrix BusienssWorks JMS Configuration was set");
                    }
                }
            }
            catch (Exception err)
            {
                returnMsg = new StringBuilder().Append(err.Message);
            }
            return returnMsg.ToString();
        }
    }
}
