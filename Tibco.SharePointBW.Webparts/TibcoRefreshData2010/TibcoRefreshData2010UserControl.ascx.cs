/*
 * Renders the refresh-data button and handles its click. Page_Load looks at the current list and
 * checks whether the user may add, edit and delete items. If so, it attaches a client-side
 * confirmation to the button; otherwise it disables the button and adds a tooltip. On click, the
 * handler collects site, web, user and list details from Context.Items. It then asks the shared
 * WebPartService to batch-delete the list's item data, and only after that builds one delimited
 * notification. It publishes that notification to the configured EMS destination and to each
 * distinct HTTP server URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls.WebParts;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Tibco.SharePointBW.Common;


namespace Tibco.SharePointBW.Webparts.TibcoRefreshData2010
{
    public class TibcoRefreshData2010UserControl : UserControl
    {

        /// <summary>
        /// Created in the constructor and used only by the click handler, for the delete and for
        /// looking up the EMS and HTTP destination configs.
        /// </summary>
        private WebPartService webPartService;
        /// <summary>
        /// Never assigned in this class; Page_Load dereferences it, so it must already be set when
        /// Page_Load runs.
        /// </summary>
        protected Button btnRefreshData;
        public TibcoRefreshData2010UserControl()
        {
            webPartService = new WebPartService();
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            LogManagement.WriteLine("Enter WebPart Refresh Data function:Page_Load", Common.LogLevel.DEBUG, "RefreshData WebPart");

            // This lookup sits outside any try block, so a missing or wrongly typed context item
            // fails the page load.
            SPContext currentContext = (SPContext)Context.Items["DefaultSPContext"];
            SPList list = currentContext.List;
            // The user must hold every right in the mask; someone who can add and edit but not
            // delete gets the disabled button.
            SPBasePermissions permissions = SPBasePermissions.AddListItems | SPBasePermissions.EditListItems | SPBasePermissions.DeleteListItems;

            bool hasRefreshDataPermission = list.DoesUserHavePermissions(permissions);
            if (hasRefreshDataPermission)
                btnRefreshData.OnClientClick = WebPartConstants.RefreshDataOnClientClickConfirm;
            else
            {
                btnRefreshData.Enabled = false;
                btnRefreshData.ToolTip = WebPartConstants.RefreshDataButtonToolTips;
            }
            
            LogManagement.WriteLine("Exit WebPart Refresh Data function:Page_Load", Common.LogLevel.DEBUG, "RefreshData WebPart");
        }

        protected void btnRefreshData_Click(object sender, EventArgs e)
        {
            LogManagement.WriteLine("Enter WebPart Refresh Data function.", Common.LogLevel.INFO, "RefreshData WebPart");

            string eventName = WebPartConstants.EventTypeName;
            // Uses server local time formatted with the current culture, so the text of this field
            // depends on server settings.
            string eventTime = DateTime.Now.ToString();
            // These fields start empty, so any lookup that fails below leaves an empty string in
            // its slot of the message.
            string currentUserId = "";
            string currentUserName = "";

            //  Get Current Web and list information
            string webUrl = "";

            //  current web uid, For example: {190AD040-1C41-4757-BF7E-E1E229DDA8CA}
            string webId = "";
            //  current list uid, For example: {190AD040-1C41-4757-BF7E-E1E229DDA8CA}
            string currentListId = "";
            string currentListTitle = "";

            SPSite site=null;    //Current site collection
            SPWeb currentWeb=null;   //Current web
            SPList list = null;
            // Errors while gathering details are logged and swallowed; the delete and publish
            // steps still run with whatever was collected.
            try{

                //******Get Web Information from SPContext************************
                site = (SPSite)Context.Items["HttpHandlerSPSite"];
                string curHardUrl = site.Url;

                //  Get WebAPP User Information, All users including the Administrator user.
                currentWeb = (SPWeb)Context.Items["HttpHandlerSPWeb"];
                if (currentWeb != null)
                {
                    // The user id and name come from the web's CurrentUser rather than from the
                    // page context.
                    currentUserId = currentWeb.CurrentUser.ID.ToString();
                    currentUserName = currentWeb.CurrentUser.Name;
                    webUrl = currentWeb.Url;

                    Guid curWebGUID = currentWeb.ID;

                    webId = currentWeb.ID.ToString();

                }

                string curWebRelativeUrl = currentWeb.ServerRelativeUrl;
                if (curWebRelativeUrl != null)
                {
                    string relativeUrl = currentWeb.ServerRelativeUrl;
                }

                //  Get List Information
                SPContext currentContext = (SPContext)Context.Items["DefaultSPContext"];
                list = currentContext.List;

                if (currentContext != null)
                {
                    Guid curListID = currentContext.ListId;
                }

                Guid ListID=currentContext.ListId;

                //  List GUID, current list uid, For example: {190AD040-1C41-4757-BF7E-E1E229DDA8CA} 
                currentListId = currentContext.ListId.ToString();
                // An absent list yields an empty title instead of an exception.
                currentListTitle = currentContext.List == null ? "" : currentContext.List.Title;
                
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, Common.LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(ex.StackTrace, Common.LogLevel.ERROR, "RefreshData WebPart");
            }


            //  First, delete All data from the current List.
            webPartService.BatchDeleteCurrentListItemData(currentWeb, list);



            // Reached only if the batch delete returned normally, since that call is not inside a
            // try block.
            LogManagement.WriteLine("Begin to get JMS Configuration information.", Common.LogLevel.INFO, "RefreshData WebPart");

            // Becomes true only when the EMS publish result equals the success prefix exactly.
            bool emsSendStatus = false;

            try
            {
                //******Query JMS Configuration information associated with the current WEB and LIST ***********************                
                WCF.Custom.EMS.EMSConfig emsInfo = webPartService.GetEMSDestinationConfig(currentWeb, list);
                List<WCF.Custom.HTTP.HttpConfig> httpInfo = webPartService.GetHTTPDestinationConfig(currentWeb, list);

                // The message layout is the head keywords, then the separator before each of eight
                // fields. With separator S it reads: head S event S time S userId S userName S
                // webId S webUrl S listId S listTitle.
                StringBuilder srb = new StringBuilder(WebPartConstants.RefreshDataHeadKeyWords);

                srb.Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr).Append(eventName).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(eventTime).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(currentUserId).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(currentUserName).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(webId).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(webUrl).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(currentListId).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                .Append(currentListTitle);

                // The same property dictionary goes out with the EMS message and with every HTTP
                // message.
                var dict = new Dictionary<string, object>();
                dict.Add("NOTIFICATION_TYPE", "REFRESH_DATA");

                LogManagement.WriteLine("Begin to send JMS information to notification activity.",Common.LogLevel.INFO, "RefreshData WebPart");

                WCF.Custom.EMS.PublishEmsMessageService p = new WCF.Custom.EMS.PublishEmsMessageService(emsInfo);
                string result = p.PublishJMSMessage(srb.ToString(), dict);

                // The comparison is ordinal and case-sensitive. A null result would throw here and
                // land in the catch below, leaving the status false.
                if (result.Equals(WCF.Custom.Constants.WCFConstants.SUCESS_PREFIX))
                {
                    emsSendStatus = true;
                    LogManagement.WriteLine("Send Data from EMS server:" + srb.ToString(), Common.LogLevel.INFO, "RefreshData WebPart");
                }

                //Send http notification message
                List<string> sentServerUrls = new List<string>();
                // Configs are handled in list order, and a URL already sent to is skipped. For
                // example, configs with URLs A, B, A produce two posts, and A uses the first
                // config's settings. HTTP results are not checked.
                foreach (WCF.Custom.HTTP.HttpConfig http in httpInfo)
                {
                    if (!sentServerUrls.Contains(http.ServerUrl))
                    {
                        WCF.Custom.HTTP.PublishHttpMessageService publishHttp = new WCF.Custom.HTTP.PublishHttpMessageService(http);
                        publishHttp.PublishHttpMessage(srb.ToString(), dict);

                        sentServerUrls.Add(http.ServerUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the EMS publish skips every HTTP send. An exception during
                // HTTP sends stops the remaining sends.
                LogManagement.WriteLine(ex.Message, Common.LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine("EMS Exception:" + ex.StackTrace, Common.LogLevel.ERROR, "RefreshData WebPart");
                // Resets the status even when the EMS publish had already succeeded and only an
                // HTTP send failed.
                emsSendStatus = false;
            }

            // The success message is logged only when the EMS publish succeeded and no later HTTP
            // send threw.
            if (emsSendStatus)
            {
                LogManagement.WriteLine("Send data to EMS successfully",Common.LogLevel.INFO, "RefreshData WebPart");
            }
        }
    }
}
