/*
 * Performs the list-side work for the refresh-data button: emptying a SharePoint list and reading
 * where refresh notifications go. BatchDeleteCurrentListItemData submits one batch of Delete
 * methods covering every item and folder through the web, temporarily allowing unsafe updates,
 * while DeleteCurrentAllListData deletes the same content one item at a time. The EMS reader
 * combines server settings stored on the root web with a per-list topic or queue name from the
 * list's root folder; the HTTP reader collects numbered entries from the root folder. Both restore
 * stored XML with EMSServerConfigManagement.GlobalSecurityKey, and every method logs exceptions
 * instead of throwing them.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.SharePoint;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom;
using System.Collections;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using System;
using Tibco.SharePointBW.WCF.Custom.Constants;


namespace Tibco.SharePointBW.Webparts
{
    /// <summary>
    /// Has no fields; every method takes the web and list it works on as arguments.
    /// </summary>
    public class WebPartService
    {
        /// <summary>
        /// Returns true when the list was already empty or the batch was submitted without
        /// throwing, false when anything threw; the string that ProcessBatchData returns is not
        /// read, so true does not show that each item was deleted.
        /// </summary>
        public bool BatchDeleteCurrentListItemData(SPWeb myweb, SPList currentList)
        {
            #region log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:BatchDeleteCurrentListItemData", LogLevel.INFO, "RefreshData WebPart");
            #endregion
            // Captured before the try so the finally block can restore both flags on every path,
            // including the early return for an empty list.
            bool originalSiteUnsafeUpdates = myweb.Site.AllowUnsafeUpdates;
            bool originalWebUnsafeUpdates = myweb.AllowUnsafeUpdates;

            bool hasResult = true;
            try
            {
                // Returns before either flag is changed; the finally still runs and writes back
                // the same values.
                if (currentList.ItemCount < 1)
                {
                    return true;
                }
                // Enabled on both site and web only for the batch below; the finally block
                // restores the captured values.
                myweb.Site.AllowUnsafeUpdates = true;
                myweb.AllowUnsafeUpdates = true;

                SPListItemCollection items = currentList.Items;
                SPListItemCollection folders = currentList.Folders;

                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                // When the list's catalog name equals the document-library name, each Method also
                // carries the item's server URL as owsfileref.
                bool isDocLibraryFlag = string.Compare(SharePointCommonHelper.Document_Libraries, SharePointCommonHelper.GetListNameByCatalog(currentList)) == 0;
                if (isDocLibraryFlag)
                {
                    #region log
                    LogManagement.WriteLine("The current List is document library", LogLevel.INFO, "RefreshData WebPart");
                    #endregion
                }

                // Item 7 in a list with ID G becomes <Method><SetList
                // Scope="Request">G</SetList><SetVar Name="ID">7</SetVar><SetVar
                // Name="Cmd">Delete</SetVar></Method>, with owsfileref added before Cmd for
                // libraries.
                strBuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Batch>");
                foreach (SPListItem item in items)
                {
                    strBuilder.Append("<Method>");
                    strBuilder.Append("<SetList Scope=\"Request\">" + currentList.ID + "</SetList>");
                    strBuilder.Append("<SetVar Name=\"ID\">" +
                        Convert.ToString(item.ID) + "</SetVar>");
                    if (isDocLibraryFlag)
                    {
                        strBuilder.Append("<SetVar Name=\"owsfileref\">" +
                            item.GetFormattedValue("ows_ServerUrl") + "</SetVar>");
                    }
                    strBuilder.Append("<SetVar Name=\"Cmd\">Delete</SetVar>");
                    strBuilder.Append("</Method>");
                }

                // Folders come from a separate collection and are appended after all items, so
                // item deletes precede folder deletes within the batch.
                foreach (SPListItem item in folders)
                {
                    strBuilder.Append("<Method>");
                    strBuilder.Append("<SetList Scope=\"Request\">" + currentList.ID + "</SetList>");

                    strBuilder.Append("<SetVar Name=\"ID\">" +
                        Convert.ToString(item.ID) + "</SetVar>");
                    if (isDocLibraryFlag)
                    {
                        strBuilder.Append("<SetVar Name=\"owsfileref\">" +
                            item.GetFormattedValue("ows_ServerUrl") + "</SetVar>");
                    }
                    strBuilder.Append("<SetVar Name=\"Cmd\">Delete</SetVar>");
                    strBuilder.Append("</Method>");
                }

                strBuilder.Append("</Batch>");
                #region log
                LogManagement.WriteLine("RefreshData Batch Delete:" + strBuilder.ToString(), LogLevel.DEBUG, "RefreshData WebPart");
                #endregion
                // The inner catch covers only the batch submission; both it and the outer catch
                // log and return false.
                try
                {
                    myweb.ProcessBatchData(strBuilder.ToString());
                }
                catch (Exception spe)
                {
                    #region Log
                    LogManagement.WriteLine(spe.Message, LogLevel.ERROR, "RefreshData WebPart");
                    LogManagement.WriteLine(spe.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                    #endregion
                    hasResult = false;
                }
            }
            catch (Exception exp)
            {
                #region Log
                LogManagement.WriteLine(exp.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(exp.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                #endregion
                hasResult = false;
            }
            finally
            {
                myweb.Site.AllowUnsafeUpdates = originalSiteUnsafeUpdates;
                myweb.AllowUnsafeUpdates = originalWebUnsafeUpdates;
            }
            #region log
            LogManagement.WriteLine("Exit WebPart Refresh Data function:BatchDeleteCurrentListItemData",
            LogLevel.INFO, "RefreshData WebPart");
            #endregion
            return hasResult;
        }

        /// <summary>
        /// Deletes one item per call instead of batching. UniqueIds are collected first and deleted
        /// in a second pass, so the Items collection being enumerated is not changed during the
        /// loop. Items go before folders; any exception stops the remaining deletes and returns
        /// false, leaving earlier deletes in place.
        /// </summary>
        public bool DeleteCurrentAllListData(SPWeb spWeb, Guid listGuid)
        {
            #region Log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:DeleteCurrentAllListData", LogLevel.INFO, "RefreshData WebPart");
            #endregion

            bool result = true;
            try
            {
                // An unknown listGuid throws here and is caught below, returning false.
                SPList currentList = spWeb.Lists[listGuid];
                Hashtable idListForItem = new Hashtable(currentList.ItemCount);
                foreach (SPListItem item in currentList.Items)
                {
                    idListForItem.Add(item.UniqueId, null);
                }
                foreach (Guid itemUid in idListForItem.Keys)
                {
                    currentList.GetItemByUniqueId(itemUid).Delete();
                }

                // The same table is reused for folders, so it must be emptied of the item IDs
                // first.
                idListForItem.Clear();
                foreach (SPListItem item in currentList.Folders)
                {
                    idListForItem.Add(item.UniqueId, null);
                }
                foreach (Guid itemUid in idListForItem.Keys)
                {
                    currentList.GetItemByUniqueId(itemUid).Delete();
                }
            }
            catch (Exception exp)
            {
                #region Log
                LogManagement.WriteLine(exp.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(exp.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                #endregion
                result = false;
            }

            #region Log
            LogManagement.WriteLine("Exit WebPart Refresh Data function:DeleteCurrentAllListData", LogLevel.INFO, "RefreshData WebPart");
            #endregion

            return result;
        }

        /// <summary>
        /// Returns null when the root web holds no EMS settings, when restoring them yields null,
        /// when the list names no destination, or when anything throws; otherwise returns the
        /// restored config with this list's destination name and connection factory type set.
        /// </summary>
        public EMSConfig GetEMSDestinationConfig(SPWeb spWeb, SPList spList)
        {
            EMSConfig res = null;
            try
            {
                // Server settings come from the site collection's root web and are shared by every
                // list; only the destination varies per list.
                SPWeb rootWeb = spWeb.Site.RootWeb;
                if (rootWeb != null && rootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                {
                    string emsServerConfigDetail = (string)rootWeb.AllProperties[EMSConfig.EMS_CONFIG_KEY];
                    #region Log
                    LogManagement.WriteLine("The EMS Configuration information on Refresh Data WebPart was found.",
                        LogLevel.INFO, "RefreshData WebPart");
                    #endregion
                    res = EMSConfig.RestoreEMSConfigByXML(emsServerConfigDetail, EMSServerConfigManagement.GlobalSecurityKey);

                }
                if (res == null)
                {
                    LogManagement.WriteLine("The EMS Configuration can't be empty for Refresh Data!",
                        LogLevel.ERROR, "RefreshData WebPart");
                    throw new Exception("The EMS Configuration can't be empty for Refresh Data!");
                }
                // Stays null unless the root folder holds a topic or queue name; the topic key is
                // checked first, so it wins when both are set.
                string destinationName = null;
                //Get destination name information from list root folder
                if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC))
                {
                    destinationName = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC]);
                    // Sets the destination on the restored config, so the caller gets server
                    // settings and this list's destination in one object.
                    res.DestinationName = destinationName;
                    res.ConnectFactoryType = WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC;
                }
                else if (spList.RootFolder.Properties.ContainsKey(EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE))
                {
                    destinationName = (string)(spList.RootFolder.Properties[EMSConfig.EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE]);
                    res.DestinationName = destinationName;
                    res.ConnectFactoryType = WCFConstants.CONNECTION_FACTORY_TYPE_QUEUE;
                }

                if (destinationName == null)
                {
                    #region Log
                    LogManagement.WriteLine("The destination name can't be empty  for Refresh Data!",
                        LogLevel.ERROR, "RefreshData WebPart");
                    #endregion
                    // Returned directly rather than thrown, so the catch is skipped; the caller
                    // sees the same null as for the other failures.
                    return null;

                }
            }
            catch (Exception exp)
            {
                #region Log
                LogManagement.WriteLine(exp.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(exp.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                #endregion
                res = null;
            }
            return res;
        }

        /// <summary>
        /// Count key is HTTP_CONFIG_KEY + "." + list title + "." + NOTIFICATION_TYPE_REFRESH_DATA +
        /// ".Count"; entry keys are the same prefix with the index appended directly, no dot. With
        /// Count = 2, suffixes 1 then 2 are read. The list title is part of every key, so a renamed
        /// list finds none of its earlier entries.
        /// </summary>
        public List<HttpConfig> GetHTTPDestinationConfig(SPWeb spWeb, SPList spList)
        {
            List<HttpConfig> res = new List<HttpConfig>();
            try
            {
                SPWeb rootWeb = spWeb.Site.RootWeb;

                //Get detail information from spList root folder property
                #region
                Hashtable objProperty = spList.RootFolder.Properties;
                if (objProperty.ContainsKey(HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "." + HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA + ".Count"))
                {
                    // A count of zero or less reads no entries; a missing entry or a failed
                    // restore throws, is logged below, and the entries restored so far stay in the
                    // returned list.
                    int count = Convert.ToInt32(objProperty[HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "."
                        + HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA + ".Count"]);

                    for (int i = 1; i <= count; i++)
                    {
                        string result = objProperty[HttpConfig.HTTP_CONFIG_KEY + "." + spList.Title + "."
                        + HttpConfig.NOTIFICATION_TYPE_REFRESH_DATA + i].ToString();

                        #region Log
                        LogManagement.WriteLine("The HTTP Configuration information on Refresh Data WebPart was found: " + i,
                        LogLevel.INFO, "RefreshData WebPart");
                        #endregion
                        res.Add(HttpConfig.RestoreHttpConfigByXML(result, EMSServerConfigManagement.GlobalSecurityKey));
                    }
                }
                #endregion

                if (res == null)
                {
                    LogManagement.WriteLine("The EMS Configuration can't be empty for Refresh Data!",
                        LogLevel.ERROR, "RefreshData WebPart");
                    throw new Exception("The EMS Configuration can't be empty for Refresh Data!");
                }

            }
            catch (Exception exp)
            {
                #region Log
                LogManagement.WriteLine(exp.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(exp.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                #endregion
            }
            // Never null: an empty list when nothing is configured, or a partial one after a
            // failure.
            return res;
        }
    }
}
