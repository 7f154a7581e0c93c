/*
 * Registers and removes SharePoint event receivers at four scopes (the site collection, named
 * webs, lists, and content types) through a WCF service that requires ASP.NET compatibility. Each
 * public method opens an SPSite from the config's SiteUrl inside RunWithElevatedPrivileges and
 * resolves the target web, list or content type. It then adds one receiver per event type name,
 * parsed case-insensitively into SPEventReceiverType, or falls back to a fixed default set at
 * site, web and content-type scope when no names are given. Unregistering deletes every receiver
 * on a site, web or content type. At list scope it deletes only receivers whose type is requested
 * and whose assembly name matches one built from this assembly's version. Outcomes are returned as
 * status strings, and the list-level paths log exceptions through Common.LogManagement.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client;
using Microsoft.SharePoint.Client.Services;
using Tibco.SharePointBW.WCF.Custom.ListAccess;

namespace Tibco.SharePointBW.WCF.Custom.EventHandler
{
    /// <summary>
    /// The metadata attribute exposes a basic HTTP endpoint. Because compatibility mode is
    /// Required, WCF refuses to activate the service unless the host enables ASP.NET compatibility.
    /// </summary>
    [BasicHttpBindingServiceMetadataExchangeEndpointAttribute]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class RegisterEventHandleManager : IRegisterEventHandleManager
    {
        public static string EVENT_HANDLER_ASSEMBLE_NAME_HEAD = "Tibco.SharePointBW.EventHandler, Version=";
        public static string EVENT_HANDLER_ASSEMBLE_NAME_TAIL = ", Culture=neutral, PublicKeyToken=0d50a7099c2683c2";
        public static string EVENT_HANDLER_CLASS_NAME = "Tibco.SharePointBW.EventHandler.TibcoEventHandler4ListItem";
        /// <summary>
        /// Each entry is spelled exactly like an SPEventReceiverType member name.
        /// </summary>
        public static string[] EVENT_TYPE_ARRAY = { "ItemAdded", "ItemUpdated", "ItemDeleted", "ItemDeleting" };

        public RegisterEventHandleManager()
        {

        }

        #region Register for Site level

        /// <summary>
        /// Adds one site-collection receiver per name in EventTypeList, each pointing at the
        /// config's AssemblyName and Classname. When the list is null or empty it registers
        /// SiteDeleted and SiteDeleting instead. An unknown name makes Enum.Parse throw, and
        /// nothing here catches it, so the exception leaves the method.
        /// </summary>
        public string register4Site(RegisterConfigBase registerConfig)
        {
            string strReturn = "";
            // The SPSite is created inside the elevated delegate so that it runs under the
            // application pool identity rather than the caller's.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {

                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    if (site != null)
                    {
                        if (registerConfig != null
                            && registerConfig.EventTypeList != null
                            && registerConfig.EventTypeList.Count > 0)
                        {
                            SPEventReceiverType type;
                            // Parsing ignores case, so "itemadded" and "ItemAdded" both become
                            // SPEventReceiverType.ItemAdded.
                            foreach (string eventType in registerConfig.EventTypeList)
                            {
                                type = (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType),
                                                                               eventType, true);
                                site.EventReceivers.Add(type,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                            }
                        }
                        else
                        {
                            // Default pair used when the caller names no event types.
                            site.EventReceivers.Add(SPEventReceiverType.SiteDeleted,
                                                 registerConfig.AssemblyName,
                                                 registerConfig.Classname);
                            site.EventReceivers.Add(SPEventReceiverType.SiteDeleting,
                                                 registerConfig.AssemblyName,
                                                 registerConfig.Classname);
                        }
                    }
                    else
                    {
                        strReturn = "No Site needs to be registered.";
                    }
                }
                // Set after the using block, so this text is what the method returns whenever the
                // delegate completes without throwing.
                strReturn = "Registering Site EventReceiver is Ok";
            });
            return strReturn;
        }

        /// <summary>
        /// Deletes every receiver on the site collection, whatever its type or assembly, including
        /// receivers added by other code.
        /// </summary>
        public string unRegister4Site(RegisterConfigBase registerConfig)
        {
            string strReturn = "";
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {

                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    if (site != null)
                    {
                        //Remove all the Event Receivers of this Site
                        for (int i = site.EventReceivers.Count - 1; i >= 0; i--)
                        {
                            // Walking from the last index down keeps the indexes still to visit
                            // valid if a deletion shrinks the collection. With three receivers,
                            // the loop visits 2, 1 and then 0.
                            site.EventReceivers[i].Delete();
                        }
                    }
                    else
                    {
                        strReturn = "Cancel Site EventReceiver failed.";
                    }
                    // Returned whenever the delegate completes without throwing.
                    strReturn = "Cancel Site EventReceiver is Ok.";
                }

            });
            return strReturn;
        }

        #endregion
        #region register for Webs level

        /// <summary>
        /// For each name in WebNames, opens that web under the site and adds receivers, either from
        /// EventTypeList or the six default web events. A null or empty WebNames yields "No Web
        /// needs to be registered." Otherwise null strReturn at the end means no problem was
        /// recorded.
        /// </summary>
        public string register4Webs(RegisterConfig4Webs registerConfig)
        {
            string strReturn = null;
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    if (site != null && registerConfig.WebNames != null && registerConfig.WebNames.Count > 0)
                    {
                        SPWeb oWeb = null;
                        foreach (string webName in registerConfig.WebNames)
                        {
                            //Get the Web whose name is webName
                            oWeb = site.OpenWeb(webName);
                            // The using covers the whole if/else that follows, so each web is
                            // disposed before the next name is opened.
                            using (oWeb)
                            if (oWeb != null)
                            {
                                if (registerConfig != null
                                    && registerConfig.EventTypeList != null
                                    && registerConfig.EventTypeList.Count > 0)
                                {
                                    foreach (string eventType in registerConfig.EventTypeList)
                                    {
                                        SPEventReceiverType type
                                            = (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType),
                                                                               eventType, true);
                                        oWeb.EventReceivers.Add(type,
                                                            registerConfig.AssemblyName,
                                                            registerConfig.Classname);
                                    }
                                }
                                else
                                {
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebAdding,
                                                         registerConfig.AssemblyName,
                                                         registerConfig.Classname);
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebDeleted,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebDeleting,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebMoved,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebProvisioned,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                                    oWeb.EventReceivers.Add(SPEventReceiverType.WebMoving,
                                                        registerConfig.AssemblyName,
                                                        registerConfig.Classname);
                                }
                            }
                            else
                            {
                                // The loop continues with the remaining names, and a later missing
                                // web overwrites this text, so only the last missing name is
                                // reported.
                                strReturn = new StringBuilder("The ").Append(webName).Append(" webname doesn't exist, so it can't to be registered.").ToString();
                            }
                        }
                    }
                    else
                    {
                        strReturn = "No Web needs to be registered.";
                    }
                }
            });
            // A null result means every branch succeeded, so the success text is substituted here.
            return strReturn == null ? "Registering Site EventReceiver is Ok" : strReturn;
        }

        /// <summary>
        /// For each name in WebNames, opens the web and deletes every receiver registered on it. A
        /// null or empty name list returns the failure text and changes nothing.
        /// </summary>
        public string unRegister4Webs(RegisterConfig4Webs registerConfig)
        {
            string strReturn = null;
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    //Get the Web named webName
                    List<string> lsWebNames = registerConfig.WebNames;
                    if (lsWebNames != null && lsWebNames.Count > 0)
                    {
                        SPWeb web;
                        foreach (string webName in lsWebNames)
                        {
                            // The using on the next statement wraps only the delete loop, so each
                            // web is disposed after its receivers are removed.
                            web = site.OpenWeb(webName);
                            //Remove All the registered EventReceivers of the Web named webName
                            using (web)
                            for (int i = web.EventReceivers.Count - 1; i >= 0; i--)
                            {
                                // Deletes from the highest index downward for the same reason as
                                // the site-level loop.
                                web.EventReceivers[i].Delete();
                            }
                        }
                    }
                    else
                    {
                        strReturn = "Cancel Webs EventReceiver failed.";
                    }
                    // Reached with null only when the name list was non-empty.
                    if (strReturn == null)
                    {
                        strReturn = "Cancel Webs EventReceiver is Ok.";
                    }
                }
            });
            return strReturn;
        }

        #endregion
        #region Register for List level

        /// <summary>
        /// Resolves the web by WebGUID, or by WebName when WebGUID is null or blank, then registers
        /// the requested event types on each list. Lists are taken from ListGUIDs when that list is
        /// non-empty; otherwise ListNames is used. A failure on one list is logged, its message is
        /// kept, and the loop moves on to the next list, so only the last error message is
        /// returned. Exceptions outside the per-list try, such as a malformed GUID string, are
        /// caught below and their message is returned.
        /// </summary>
        public string register4Lists(RegisterConfig4Lists registerConfig)
        {
            SPSecurity.CodeToRunElevated codeToRunElevated = null;
            {
                string strReturn = null;
                try
                {
                    // codeToRunElevated was just set to null, so the delegate is built here on
                    // every call.
                    if (codeToRunElevated == null)
                    {
                        codeToRunElevated = delegate
                        {
                            using (SPSite site = new SPSite(registerConfig.SiteUrl))
                            {
                                SPWeb web = null;
                                // A WebGUID of "   " trims to "" and falls back to WebName.
                                if (registerConfig.WebGUID != null
                                    && !"".Equals(registerConfig.WebGUID.Trim()))
                                {
                                    // new Guid throws FormatException on text that is not a GUID;
                                    // the outer catch turns that into the returned message.
                                    web = site.OpenWeb(new Guid(registerConfig.WebGUID));
                                }
                                else
                                {
                                    web = site.OpenWeb(registerConfig.WebName);
                                }
                                List<string> lsListNames = registerConfig.ListNames;
                                List<string> lsListGUIDs = registerConfig.ListGUIDs;
                                // The using covers the whole if/else, so the web is disposed after
                                // every list has been processed.
                                using (web)
                                if ((lsListNames != null && lsListNames.Count > 0)
                                    || (lsListGUIDs != null && lsListGUIDs.Count > 0))
                                {
                                    SPList list;
                                    // GUIDs take precedence: when both lists are supplied,
                                    // ListNames is ignored.
                                    if (lsListGUIDs != null && lsListGUIDs.Count > 0)
                                    {
                                        foreach (string strListGUID in lsListGUIDs)
                                        {
                                            list = web.Lists[new Guid(strListGUID)];
                                            if (list != null)
                                            {
                                                try
                                                {
                                                    addEventReceiverType2List(registerConfig, list);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Recording the message instead of rethrowing lets
                                                    // the remaining lists still be registered.
                                                    strReturn = ex.Message;
                                                    Common.LogManagement.WriteLine(ex.StackTrace,
                                                           Common.LogLevel.ERROR,
                                                           "TIBCO Custom WCF");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        SPList listTmp;
                                        foreach (string sListName in lsListNames)
                                        {
                                            listTmp = web.Lists[sListName];
                                            if (listTmp != null)
                                            {
                                                try
                                                {
                                                    addEventReceiverType2List(registerConfig, listTmp);
                                                }
                                                catch (Exception ex)
                                                {
                                                    strReturn = ex.Message;
                                                    Common.LogManagement.WriteLine(ex.StackTrace,
                                                           Common.LogLevel.ERROR,
                                                           "TIBCO Custom WCF");
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    strReturn = "No list needs to be registered.";
                                }
                            }
                        };
                    }
                    // The delegate runs synchronously and captures strReturn, so any message set
                    // inside it is visible on the next line.
                    SPSecurity.RunWithElevatedPrivileges(codeToRunElevated);
                    if (strReturn == null)
                    {
                        // Null here means no list failed and at least one list identifier was
                        // supplied.
                        strReturn = "Event types for selected lists registered successfully.";
                    }
                }
                catch (Exception ex)
                {
                    // The message is returned to the caller, and both message and stack trace are
                    // logged.
                    strReturn = ex.Message;
                    Common.LogManagement.WriteLine(ex.Message,
                        Common.LogLevel.ERROR,
                        "TIBCO Custom WCF");
                    Common.LogManagement.WriteLine(ex.StackTrace,
                        Common.LogLevel.ERROR,
                        "TIBCO Custom WCF");
                }
                return strReturn;
            }
        }

        /// <summary>
        /// Rebuilds the expected event-handler assembly full name from the version of the assembly
        /// that contains this class. It returns true only when the receiver's type name is in
        /// lsEventType and its Assembly string equals that name exactly. Receivers from another
        /// assembly, or from the same assembly at a different version, are therefore kept.
        /// lsEventType must not be null, because Contains is called on it.
        /// </summary>
        private bool IsDeletedByFilteringEventReceiverByEventTypeAssemblyName(SPEventReceiverDefinition eventReceivers,
            List<string> lsEventType)
        {
            bool retValue = false;
            // The event-handler assembly must carry the same version as this service's assembly
            // for its receivers to be matched.
            String version = this.GetType().Assembly.GetName().Version.ToString();
            var sb = new StringBuilder();
            String EVENT_HANDLER_ASSEMBLE_NAME = sb.Append(EVENT_HANDLER_ASSEMBLE_NAME_HEAD)
                                                .Append(version)
                                                .Append(EVENT_HANDLER_ASSEMBLE_NAME_TAIL)
                                                .ToString();
            // List.Contains compares case-sensitively. A name like "itemadded" registers fine
            // through Enum.Parse with ignoreCase but never matches the enum's "ItemAdded" here.
            if (lsEventType.Contains(eventReceivers.Type.ToString())
               && EVENT_HANDLER_ASSEMBLE_NAME.Equals(eventReceivers.Assembly.ToString()))
            {
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Removes only the list receivers that the filter above selects, iterating backward so the
        /// indexes still to visit stay valid.
        /// </summary>
        private void CleanUpEventReceivers(SPList list, List<string> lsEventType)
        {
            for (int i = list.EventReceivers.Count - 1; i >= 0; i--)
            {
                if (IsDeletedByFilteringEventReceiverByEventTypeAssemblyName(list.EventReceivers[i], lsEventType))
                {
                    list.EventReceivers[i].Delete();
                }
            }
        }

        /// <summary>
        /// Uses the same web and list resolution as register4Lists, but deletes only receivers
        /// matching EventTypeList and this service's handler assembly version. Any exception is
        /// logged and rethrown as a new Exception carrying only the message. Callers therefore
        /// receive an exception rather than a status string on failure.
        /// </summary>
        public string unRegister4Lists(RegisterConfig4Lists registerConfig)
        {
            SPSecurity.CodeToRunElevated codeToRunElevated = null;
            {
                string strReturn = null;
                try
                {
                    if (codeToRunElevated == null)
                    {
                        codeToRunElevated = delegate
                        {
                            using (SPSite site = new SPSite(registerConfig.SiteUrl))
                            {
                                SPWeb web = null;
                                string webGUID = registerConfig.WebGUID;
                                if (webGUID != null
                                    && !"".Equals(webGUID.Trim()))
                                {
                                    web = site.OpenWeb(new Guid(webGUID));
                                }
                                else
                                {
                                    web = site.OpenWeb(registerConfig.WebName);
                                }
                                List<string> lsListGUIDs = registerConfig.ListGUIDs;
                                List<string> lsListNames = registerConfig.ListNames;
                                using (web)
                                if ((lsListNames != null && lsListNames.Count > 0)
                                    || (lsListGUIDs != null && lsListGUIDs.Count > 0))
                                {
                                    // GUIDs win over names here too, matching the order used when
                                    // registering.
                                    if (lsListGUIDs != null && lsListGUIDs.Count > 0)
                                    {
                                        foreach (string strListGUID in lsListGUIDs)
                                        {
                                            SPList list = web.Lists[new Guid(strListGUID)];
                                            CleanUpEventReceivers(list, registerConfig.EventTypeList);
                                        }
                                    }
                                    else
                                    {
                                        foreach (string sListName in lsListNames)
                                        {
                                            SPList list = web.Lists[sListName];
                                            CleanUpEventReceivers(list, registerConfig.EventTypeList);
                                        }

                                    }
                                }
                                else
                                {
                                    // Neither ListNames nor ListGUIDs has entries, so nothing is
                                    // removed.
                                    strReturn = "Unregistered Event Types Failed.";
                                }
                                if (strReturn == null)
                                {
                                    strReturn = "Event Types were unregistered successfully.";
                                }
                            }
                        };

                    }
                    // The delegate runs synchronously, so strReturn has already been set when this
                    // call returns.
                    SPSecurity.RunWithElevatedPrivileges(codeToRunElevated);
                }
                catch (Exception ex)
                {
                    strReturn = ex.Message;
                    Common.LogManagement.WriteLine(ex.Message,
                        Common.LogLevel.ERROR,
                        "TIBCO Custom WCF");
                    Common.LogManagement.WriteLine(ex.StackTrace,
                        Common.LogLevel.ERROR,
                        "TIBCO Custom WCF");
                    // The new exception keeps only the message; the original type and stack trace
                    // survive only in the log written above.
                    throw new Exception(ex.Message);
                }
                return strReturn;
            }
        }

        /// <summary>
        /// Removes the matching receivers from an SPList the caller already holds, running the
        /// filter under elevation. On failure it logs and throws, so the only value it returns is
        /// true.
        /// </summary>
        public bool unregister4List(SPList spList, List<string> lsEventType)
        {
            bool bReturn = true;
            SPSecurity.CodeToRunElevated codeToRunElevated = null;

            try
            {
                if (codeToRunElevated == null)
                {
                    codeToRunElevated = delegate
                    {
                        CleanUpEventReceivers(spList, lsEventType);
                    };
                }
                SPSecurity.RunWithElevatedPrivileges(codeToRunElevated);
            }
            catch (Exception ex)
            {
                bReturn = false;
                Common.LogManagement.WriteLine(ex.Message,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
                Common.LogManagement.WriteLine(ex.StackTrace,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
                // The new exception keeps only the message, so the false assigned above is not
                // what the caller sees.
                throw new Exception(ex.Message);
            }

            return bReturn;
        }

        #endregion

        #region Register for ContentType level(only set for SPList) level

        /// <summary>
        /// Opens WebName. With BWebScope set, it looks up each name in ContentTypeList among the
        /// web's content types. Otherwise it looks them up among the content types of the list
        /// named ListName. Names that resolve to no content type are skipped without a message. A
        /// null ListName outside web scope registers nothing and still reports success.
        /// </summary>
        public string register4ContentTypes(RegisterConfig4ContentTypes registerConfig)
        {
            string strReturn = null;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    SPWeb web = site.OpenWeb(registerConfig.WebName);
                    using (web)
                    if (web != null)
                    {
                        if (registerConfig.BWebScope)
                        {
                            List<string> lsContentTypes = registerConfig.ContentTypeList;
                            if (lsContentTypes != null && lsContentTypes.Count > 0)
                            {
                                SPContentType spContentType;
                                foreach (string contentTypeName in lsContentTypes)
                                {
                                    spContentType = web.ContentTypes[contentTypeName];
                                    if (spContentType != null)
                                    {
                                        addEventReceiverType2ContentType(registerConfig, spContentType);
                                    }
                                }
                            }
                        }
                        else if (registerConfig.ListName != null)
                        {
                            // Looking a list up by title in SPListCollection can throw when no
                            // list has that title, and nothing in this method catches it.
                            SPList spList = web.Lists[registerConfig.ListName];
                            if (spList != null)
                            {
                                List<string> lsContentTypes = registerConfig.ContentTypeList;
                                if (lsContentTypes != null && lsContentTypes.Count > 0)
                                {
                                    SPContentType spContentType;
                                    foreach (string contentTypeName in lsContentTypes)
                                    {
                                        spContentType = spList.ContentTypes[contentTypeName];
                                        if (spContentType != null)
                                        {
                                            addEventReceiverType2ContentType(registerConfig, spContentType);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With WebName "sales" and ListName "Tasks" this yields "The sales
                                // -->Tasks webname doesn't exist, so it can't to be registered."
                                strReturn = new StringBuilder("The ").Append(registerConfig.WebName).Append(" -->" + registerConfig.ListName).Append(" webname doesn't exist, so it can't to be registered.").ToString();
                            }
                        }
                    }
                    else
                    {
                        if (strReturn == null)
                        {
                            strReturn = new StringBuilder("The ").Append(registerConfig.WebName).Append(" webname doesn't exist, so it can't to be registered.").ToString();
                        }
                    }
                }
            });

            // Null means no missing web or list was recorded.
            return strReturn == null ? "Registering EventReceiver is Ok" : strReturn;
        }

        /// <summary>
        /// Deletes every receiver on each named content type, in web scope or in the scope of the
        /// list named ListName, regardless of which assembly registered it. Outside web scope, a
        /// null ListName or a list that resolves to null still ends in the success text.
        /// </summary>
        public string unRegister4ContentTypes(RegisterConfig4ContentTypes registerConfig)
        {
            string strReturn = null;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(registerConfig.SiteUrl))
                {
                    SPWeb web = site.OpenWeb(registerConfig.WebName);
                    using (web)
                    if (web != null)
                    {
                        //Delete EventReceivers of ContentType in Web scope
                        if (registerConfig.BWebScope)
                        {

                            List<string> lsContentTypes = registerConfig.ContentTypeList;
                            if (lsContentTypes != null && lsContentTypes.Count > 0)
                            {
                                SPContentType spContentType;
                                foreach (string contentTypeName in lsContentTypes)
                                {
                                    spContentType = web.ContentTypes[contentTypeName];
                                    // Content types that do not resolve come back null; the helper
                                    // skips them.
                                    deleteEventFromContentType(spContentType, contentTypeName);
                                }
                            }
                        }
                        else //Delete EventReceivers of ContentType in List scope
                        {
                            if (registerConfig.ListName != null)
                            {
                                SPList spList = web.Lists[registerConfig.ListName];
                                if (spList != null)
                                {
                                    List<string> lsContentTypes = registerConfig.ContentTypeList;
                                    if (lsContentTypes != null && lsContentTypes.Count > 0)
                                    {
                                        SPContentType spContentType;
                                        foreach (string contentTypeName in lsContentTypes)
                                        {
                                            spContentType = spList.ContentTypes[contentTypeName];
                                            deleteEventFromContentType(spContentType, contentTypeName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        strReturn = "Cancel EventReceiver failed.";
                    }
                    if (strReturn == null)
                    {
                        strReturn = "Cancel EventReceiver is Ok.";
                    }
                }
            });
            return strReturn;
        }

        /// <summary>
        /// Removes all receivers of the content type from the highest index down and does nothing
        /// for a null content type.
        /// </summary>
        private static void deleteEventFromContentType(SPContentType spContentType, string contentTypeName)
        {
            if (spContentType != null)
            {
                for (int i = spContentType.EventReceivers.Count - 1; i >= 0; i--)
                {
                    spContentType.EventReceivers[i].Delete();
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds one list receiver per name in EventTypeList. Unlike the site, web and content-type
        /// paths, it adds nothing when that list is null or empty. Any failure is logged and
        /// rethrown as a new Exception carrying only the message, which register4Lists catches per
        /// list.
        /// </summary>
        private void addEventReceiverType2List(RegisterConfig4Lists registerConfig, SPList spList)
        {
            try
            {
                if (registerConfig != null
                 && registerConfig.EventTypeList != null
                 && registerConfig.EventTypeList.Count > 0)
                {
                    List<string> lsTypesAlreadyRegistered = new List<string>();
                    for (int i = 0; i < EVENT_TYPE_ARRAY.Length; i++)
                    {
                        lsTypesAlreadyRegistered.Add(EVENT_TYPE_ARRAY[i]);
                    }
                    SPEventReceiverType spEventType;
                    foreach (string eventType in registerConfig.EventTypeList)
                    {
                        // An unknown name such as "ItemAddd" makes Enum.Parse throw
                        // ArgumentException. That is logged here, rethrown, and recorded as the
                        // list's error message by the caller.
                        spEventType = (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType),
                                                                       eventType, true);
                        spList.EventReceivers.Add(spEventType,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.LogManagement.WriteLine(ex.Message,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
                Common.LogManagement.WriteLine(ex.StackTrace,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Adds receivers to a content type, doing nothing when it is null. It uses the named event
        /// types, or seven default item events when EventTypeList is null or empty. Parse failures
        /// are not caught and propagate out of register4ContentTypes.
        /// </summary>
        private void addEventReceiverType2ContentType(RegisterConfig4ContentTypes registerConfig,
            SPContentType spContentType)
        {
            if (spContentType != null)
            {
                if (registerConfig != null
                    && registerConfig.EventTypeList != null
                    && registerConfig.EventTypeList.Count > 0)
                {
                    SPEventReceiverType type;
                    foreach (string eventType in registerConfig.EventTypeList)
                    {
                        type = (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType),
                                                                       eventType, true);
                        spContentType.EventReceivers.Add(type,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    }
                }
                else
                {
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemAdded,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemUpdated,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemDeleted,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemAttachmentAdded,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemAttachmentDeleted,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemCheckedIn,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                    spContentType.EventReceivers.Add(SPEventReceiverType.ItemCheckedOut,
                                                registerConfig.AssemblyName,
                                                registerConfig.Classname);
                }
            }
        }
    }
}
