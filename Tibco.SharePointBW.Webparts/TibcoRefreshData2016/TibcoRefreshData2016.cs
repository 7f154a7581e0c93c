/*
 * Renders one button on a SharePoint list page that lets a user holding add, edit and delete
 * rights on the list empty that list and then notify external destinations to resend its data.
 * OnInit builds the button and hooks Page_Load, which either attaches a browser confirm prompt or
 * disables the button for users lacking those rights. The click handler reads the site, web and
 * list from HttpContext.Items and passes them to WebPartService for the batch delete and for the
 * EMS and HTTP destination settings. It then builds one separator-delimited message, publishes it
 * once over EMS and once per distinct HTTP server URL, and redirects back to the same URL.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using Tibco.SharePointBW.Webparts;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.Constants;
using System.Text;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;

namespace Tibco.SharePointBW.Webparts.TibcoRefreshData2016
{
    /// <summary>
    /// Hidden from the designer toolbox; the part's only children are btnRefreshData and a literal,
    /// both created from OnInit through InitializeControl.
    /// </summary>
    [ToolboxItem(false)]
    public class TibcoRefreshData2016 : WebPart
    {
        /// <summary>
        /// Holds no state of its own; created in the constructor, so it is set before any event
        /// handler runs.
        /// </summary>
        WebPartService webPartService;

        public TibcoRefreshData2016()
        {
            #region log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:TibcoRefreshData2013()", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
            webPartService = new WebPartService();
            #region log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:TibcoRefreshData2013()", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
        }

        protected override void OnInit(EventArgs e)
        {
            #region log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:OnInit", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
            base.OnInit(e);
            // Done in OnInit so the button exists and its Click handler is attached before the
            // page raises postback events; otherwise a click would not reach btnRefreshData_Click.
            InitializeControl();
            #region log
            LogManagement.WriteLine("Exit WebPart Refresh Data function:OnInit", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
        }

        /// <summary>
        /// Subscribed to this part's Load event by InitializeControl, so it runs on every request,
        /// postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Log
            LogManagement.WriteLine("Enter WebPart Refresh Data function:Page_Load", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
            try
            {
                // If the context item is missing or has no list, the exception is caught below and
                // the button is left enabled with no confirm prompt.
                SPContext currentSPContext = (SPContext)(this.Context.Items["DefaultSPContext"]);
                SPList currentList = currentSPContext.List;
                // The combined mask requires all three rights; the click handler rechecks the same
                // mask on the server.
                SPBasePermissions refreshDataPermission = SPBasePermissions.AddListItems |
                    SPBasePermissions.EditListItems |
                    SPBasePermissions.DeleteListItems;
                bool hasRefreshDataPermission = currentList.DoesUserHavePermissions(refreshDataPermission);
                if (hasRefreshDataPermission)
                {
                    // The confirm script returns false when the user cancels, which stops the
                    // postback, so no delete happens.
                    btnRefreshData.OnClientClick = WebPartConstants.RefreshDataOnClientClickConfirm;
                }
                else
                {
                    btnRefreshData.Enabled = false;
                    btnRefreshData.ToolTip = WebPartConstants.RefreshDataButtonToolTips;
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine("Page_Load() method threw the exception:" + ex.Message + ex.StackTrace, LogLevel.DEBUG, "RefreshData WebPart");
            }
            #region Log
            LogManagement.WriteLine("Exit WebPart Refresh Data function:Page_Load", LogLevel.DEBUG, "RefreshData WebPart");
            #endregion
        }

        /// <summary>
        /// Runs after Page_Load on a button postback: gather user, web and list identifiers,
        /// recheck rights, delete all list content, read destinations, publish, then redirect.
        /// </summary>
        protected void btnRefreshData_Click(object sender, EventArgs e)
        {
            #region Log
            LogManagement.WriteLine("Enter WebPart Refresh Data function.", LogLevel.INFO, "RefreshData WebPart");
            #endregion
            
            string eventTypeName = WebPartConstants.EventTypeName;
            // Server local time formatted with the current culture, so the text of this field
            // depends on the thread culture.
            String updateTime = DateTime.Now.ToString();
            // Fields start as empty strings, so a failed lookup below still yields a message with
            // every field present, just blank.
            String updatedBy = "";
            String updatedByName = "";
            String webId = "";
            String webUrl = "";
            String currentListId = "";
            String currentListTitle = "";
            //get current spsite from the http context items
            SPSite spSite = null;
            SPWeb spWeb = null;
            SPList spList = null;
            try
            {
                // Site and web are read from HttpContext.Items; any failure in this block is
                // logged and the variables keep their defaults, so execution still reaches the
                // permission check.
                spSite = (SPSite)(this.Context.Items["HttpHandlerSPSite"]);
                string siteId = spSite.Url;
                //get current spweb from the http context items
                spWeb = (SPWeb)(this.Context.Items["HttpHandlerSPWeb"]);
                if (spWeb != null)
                {
                    updatedBy = spWeb.CurrentUser.ID.ToString();
                    updatedByName = spWeb.CurrentUser.Name;
                    webUrl = spWeb.Url;
                    webId = spWeb.ID.ToString();
                }

                if (spWeb.ServerRelativeUrl != null)
                {
                    string webPath = spWeb.ServerRelativeUrl;
                }
                SPContext currentSPContext = (SPContext)(this.Context.Items["DefaultSPContext"]);
                spList = currentSPContext.List;

                currentListId = currentSPContext.ListId.ToString();
                // Title falls back to an empty string when the context has no list.
                currentListTitle = currentSPContext.List != null ? currentSPContext.List.Title : "";
            }
            catch (Exception exp)
            {
                LogManagement.WriteLine(exp.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine(exp.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
            }
            SPBasePermissions refreshDataPermission = SPBasePermissions.AddListItems |
                SPBasePermissions.EditListItems |
                SPBasePermissions.DeleteListItems;
            // Only a resolved list is checked; a user lacking any of the three rights gets a
            // logged error and neither the delete nor any notification runs.
            if (spList != null && !spList.DoesUserHavePermissions(refreshDataPermission))
            {
                LogManagement.WriteLine(WebPartConstants.RefreshDataButtonToolTips, LogLevel.ERROR, "RefreshData WebPart");
                return;
            }
            //batch delete the current list item data
            webPartService.BatchDeleteCurrentListItemData(spWeb, spList);
            #region Log
            LogManagement.WriteLine("Begin to get JMS Configuration information.", LogLevel.INFO, "RefreshData WebPart");
            #endregion
            //send EMS message
            bool sendSuccess = false;
            try
            {
                // The EMS lookup yields null when settings or destination are missing; the HTTP
                // lookup yields an empty list when no entries exist.
                EMSConfig emsDestinationConfigDetail = webPartService.GetEMSDestinationConfig(spWeb, spList);
                List<HttpConfig> httpDestinationConfigDetail = webPartService.GetHTTPDestinationConfig(spWeb, spList);

                // The header is followed by eight fields, each preceded by the separator, plus one
                // trailing separator, e.g. "Tibco.SharePoint.FreshData.Command@@TIBCO##Refresh
                // Data@@TIBCO##time@@TIBCO##userId@@TIBCO##…@@TIBCO##listTitle@@TIBCO##".
                StringBuilder emsMessage = new StringBuilder(WebPartConstants.RefreshDataHeadKeyWords);
                emsMessage.Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(eventTypeName)
                    .Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(updateTime).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(updatedBy).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(updatedByName)
                    .Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr).Append(webId)
                    .Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr).Append(webUrl)
                    .Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(currentListId).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr)
                    .Append(currentListTitle).Append(WebPartConstants.SPRefreshDataEMSMessageSplitStr);

                IDictionary<string, object> customAttributes = new Dictionary<string, object>();
                // The same attribute dictionary goes with the EMS send and every HTTP send,
                // tagging the message as a refresh-data notification.
                customAttributes.Add("NOTIFICATION_TYPE", "REFRESH_DATA");
                #region Log
                LogManagement.WriteLine("Begin to send HTTP information to notification activity.", LogLevel.INFO, "RefreshData WebPart");
                #endregion
                // Nested so that an EMS failure is logged here and the HTTP sends below still run.
                try
                {
                    PublishEmsMessageService pEmsMessage = new PublishEmsMessageService(emsDestinationConfigDetail);
                    string success = pEmsMessage.PublishJMSMessage(emsMessage.ToString(), customAttributes);
                    // Success is an exact match with the success constant; any other returned text
                    // leaves sendSuccess false without logging.
                    if (success.Equals(WCFConstants.SUCESS_PREFIX))
                    {
                        sendSuccess = true;
                        #region Log
                        LogManagement.WriteLine("Send Data from EMS server:" + emsMessage.ToString(), LogLevel.INFO, "RefreshData WebPart");
                        #endregion
                    }
                }
                catch (Exception emsEx)
                {
                    LogManagement.WriteLine(emsEx.Message, LogLevel.ERROR, "RefreshData WebPart");
                    LogManagement.WriteLine("EMS Exception:" + emsEx.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                }
                // Destinations are deduplicated by ServerUrl: two configs with the same URL
                // produce one send, using the first in list order. An exception from any HTTP send
                // leaves the loop and skips the remaining destinations.
                List<string> usedServerUrlList = new List<string>();
                foreach (HttpConfig httpConfig in httpDestinationConfigDetail)
                {
                    if (!usedServerUrlList.Contains(httpConfig.ServerUrl))
                    {
                        PublishHttpMessageService pHttpMsg = new
                               PublishHttpMessageService(httpConfig);
                        pHttpMsg.PublishHttpMessage(emsMessage.ToString(), customAttributes);
                        usedServerUrlList.Add(httpConfig.ServerUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "RefreshData WebPart");
                LogManagement.WriteLine("EMS Exception:" + ex.StackTrace, LogLevel.ERROR, "RefreshData WebPart");
                // sendSuccess reflects only the EMS publish; HTTP results never set it true.
                sendSuccess = false;
            }
            
            if (sendSuccess)
            {
                #region Log
                LogManagement.WriteLine("Send data to EMS successfully", LogLevel.INFO, "RefreshData WebPart");
                #endregion
            }

            // Runs on every path except the permission-denied return, reloading the current URL
            // after the delete whether or not the sends succeeded.
            SPUtility.Redirect(this.Page.Request.Url.ToString(), SPRedirectFlags.CheckUrl, HttpContext.Current);
        }

        /// <summary>
        /// Assigned in __BuildControlbtnRefreshData during OnInit; Page_Load and the click path
        /// rely on it being set.
        /// </summary>
        protected Button btnRefreshData;

        /// <summary>
        /// Lets the part be passed where a TemplateControl is expected by handing over its
        /// TemplateControl; a null part maps to null.
        /// </summary>
        public static implicit operator TemplateControl(TibcoRefreshData2016 target)
        {
            return target == null ? null : target.TemplateControl;
        }


        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnRefreshData()
        {
            global::System.Web.UI.WebControls.Button @__ctrl;

            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnRefreshData = @__ctrl;


            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnRefreshData";
            @__ctrl.Text = "Refresh Data from External Application";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(300, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Click -= this.btnRefreshData_Click;
            @__ctrl.Click += this.btnRefreshData_Click;

            return @__ctrl;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void __BuildControlTree(TibcoRefreshData2016 @__ctrl)
        {
            global::System.Web.UI.WebControls.Button @__ctrl1;


            @__ctrl1 = this.__BuildControlbtnRefreshData();

            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(@__ctrl1);

            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        private void InitializeControl()
        {
            this.__BuildControlTree(this);

            // Load is subscribed after the tree is built, so Page_Load always finds btnRefreshData
            // assigned.
            this.Load += this.Page_Load;

        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected virtual object Eval(string expression)
        {
            return global::System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), expression);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected virtual string Eval(string expression, string format)
        {
            return global::System.Web.UI.DataBinder.Eval(this.Page.GetDataItem(), expression, format);
        }
    }
}
