/*
 * Runs the configuration screen with three tabs: server connection settings per site collection,
 * destination names per web and list, and event handler bindings per list. The Load handler reads
 * every web application of the local farm once, flattens the entries that carry a server
 * configuration into the checked-list table, and caches the result in lsWebApplicationsVO. Later
 * tab switches work from the single checked configuration row. Its Tag object seeds the web
 * application and site collection combos of both other tabs, and previousSelSiteCollectionName
 * stops the same site collection from being reloaded twice. On those tabs, each combo change
 * cascades: site collection fills web names, web names fill list names, and list or type changes
 * refresh the table and then recompute which buttons are enabled. Edits are made in modal dialogs
 * that receive this form, and deletes, purges and registrations call the management objects before
 * re-reading the farm state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.PowerShell;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public partial class IndexForm : Form
    {
        /// <summary>
        /// Farm reader used for web applications, web names under a root web, list names under a
        /// web, and the event handler bindings shown on the third tab.
        /// </summary>
        private ISharePointWebListManagement iSpWebListManagement;
        /// <summary>
        /// Reads, deletes and looks up server configurations and destination names; every call here
        /// is keyed by the site collection's root web URL taken from a StrItemVO id.
        /// </summary>
        private IEMSServerConfigManagement emsServerConfigManagement;
        /// <summary>
        /// Cached farm snapshot from GetAllWebApplications4LocalFarm; reloaded after a delete or
        /// purge and passed to the add dialog so it does not have to query the farm again.
        /// </summary>
        private List<WebApplicationsVO> lsWebApplicationsVO;

        private IConfigureJMSInformationService configureJMSInformationService;
        private IConfigureJMSDestinationService configureJMSDestinationService;
        private IConfigureEventHandlerService configureEventHandlerService;
        /// <summary>
        /// Used when a configuration row seeds the other tabs: it fills the web application and
        /// site collection combos of both tabs from that row's EMSConfigurationInfoVO.
        /// </summary>
        private IConfigureCommonService configureCommonService;
        /// <summary>
        /// Root web id of the site collection the dependent tabs were last prepared for. It stays
        /// null until the first switch to the destination or event handler tab, and
        /// tabCntrl_Selecting compares against it so those combos are rebuilt only when the checked
        /// row points at a different site collection.
        /// </summary>
        private string previousSelSiteCollectionName;


        /// <summary>
        /// InitializeComponent must run first so the controls exist before anything touches them;
        /// the management objects are created directly and no farm data is read until the Load
        /// event.
        /// </summary>
        public IndexForm()
        {
            InitializeComponent();
            iSpWebListManagement = new SharePointWebListManagement();

            emsServerConfigManagement = new EMSServerConfigManagement();
            configureJMSInformationService = new ConfigureJMSInformationService();
            configureJMSDestinationService = new ConfigureJMSDestinationService();
            configureEventHandlerService = new ConfigureEventHandlerService();
            configureCommonService = new ConfigureCommonService();

        }

        /// <summary>
        /// Load order matters: the configuration table is filled first, and then the web and list
        /// combos on both dependent tabs get their placeholder entries, so their change handlers
        /// see a StrItemVO rather than a null SelectedItem.
        /// </summary>
        private void IndexForm_Load(object sender, EventArgs e)
        {

            try
            {
                // If reading the farm throws, the error is logged and shown, but the steps below
                // still run, so the combos are initialised even when the table stays empty.
                lsWebApplicationsVO = iSpWebListManagement.GetAllWebApplications4LocalFarm();
                ListEMSConfigInformation(lsWebApplicationsVO);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                MessageBox.Show(ex.Message, "Load JMS Configuraiton Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            UtilHelper.ResetComboxControl(cmbWebnames4JMSDes, ConstantsBWConfiguration.NOT_SELECTED_NAME);
            UtilHelper.ResetComboxControl(cmbListName4JMSDes, ConstantsBWConfiguration.NOT_SELECTED_NAME);

            // The event type and notification type combos are filled here once;
            // ResetJMSDestinationAndEventHandlerConfigTab reloads them whenever the checked site
            // collection changes.
            LoadEventType();
            LoadNotificationTypeJMSDestination(cmbNotificationType4JMSDes);

            UtilHelper.ResetComboxControl(cmbWebName4EventBinding, ConstantsBWConfiguration.NOT_SELECTED_NAME);
            UtilHelper.ResetComboxControl(cmbListName4EventBinding, ConstantsBWConfiguration.NOT_SELECTED_NAME);


        }

        /// <summary>
        /// Fills the event type combo with one StrItemVO per EVENT_TYPE_ARRAY entry, using the same
        /// string as id and name. GetEventTypeList treats element 0 as the "all types" choice.
        /// Because the designer sets Sorted on this combo, SelectedIndex 0 picks the first item in
        /// sorted order, which need not be EVENT_TYPE_ARRAY[0].
        /// </summary>
        private void LoadEventType()
        {

            cmbEventType.Items.Clear();

            for (int i = 0; i < ConstantsBWConfiguration.EVENT_TYPE_ARRAY.Length; i++)
            {
                StrItemVO temStrItem = new StrItemVO();

                temStrItem.id = ConstantsBWConfiguration.EVENT_TYPE_ARRAY[i];
                temStrItem.name = ConstantsBWConfiguration.EVENT_TYPE_ARRAY[i];

                cmbEventType.Items.Add(temStrItem);
            }

            if (cmbEventType != null && cmbEventType.Items.Count > 0)
            {
                cmbEventType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Pre-check for the buttons on the configuration tab. The title of any error box follows
        /// the operation. Update needs exactly one checked row and delete needs at least one; add
        /// and any other operation pass without checks. For example, modify with two rows checked
        /// shows the "only one entry" error and returns false.
        /// </summary>
        private bool ValidateJMSConfigInfo(string operationType)
        {
            bool validateRst = true;
            string operationTypeTitle = "";
            if (ConstantsBWConfiguration.OPERATION_TYPE_DELETE.Equals(operationType))
            {
                operationTypeTitle = MessageConstant.JCW_DEL_JMS_ERR_CONFIG_ERR_TITLE;
            }
            else if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
            {
                operationTypeTitle = MessageConstant.JCW_MOD_JMS_CONFIG_ERR_TITLE;
            }
            else if (ConstantsBWConfiguration.OPERATION_TYPE_ADD.Equals(operationType))
            {
                operationTypeTitle = MessageConstant.JCW_ADD_JMS_CONFIG_ERR_TITLE;
            }
            else
            {
                operationTypeTitle = MessageConstant.JCW_VIEW_JMS_CONFIG_ERR_TITLE;
            }

            if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
            {
                // A count of zero means nothing is checked; the message box uses the title chosen
                // above and the caller stops.
                if (lsViewNotificationEMSConfig.CheckedItems != null && lsViewNotificationEMSConfig.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Please select an entry from the table to modify the JMS Server Configuration.", operationTypeTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (lsViewNotificationEMSConfig.CheckedItems != null && lsViewNotificationEMSConfig.CheckedItems.Count > 1)
                {
                    MessageBox.Show("Please select only one entry from the table to modify the JMS Server Configuration.", operationTypeTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // Delete accepts any number of checked rows above zero; btnDelete_Click then deletes
            // them one by one.
            if (ConstantsBWConfiguration.OPERATION_TYPE_DELETE.Equals(operationType))
            {
                if (lsViewNotificationEMSConfig.CheckedItems != null && lsViewNotificationEMSConfig.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Please select an entry from the table to delete the JMS Server Configuration.", operationTypeTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return validateRst;
        }


        /// <summary>
        /// Rebuilds the list combo on the event handler tab when the web choice changes. The
        /// placeholder web clears the bindings table. Any real web reloads the list names below it,
        /// after a reset that puts the SELECTED_ALL entry into the list combo so "all lists" is
        /// available.
        /// </summary>
        private void cmbWebName_SelectedValueChanged(object sender, EventArgs e)
        {

            StrItemVO temStrItemVO4WebNames = (StrItemVO)cmbWebName4EventBinding.SelectedItem;
            // clear the lisview
            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVO4WebNames.id))
            {
                lsViewListOperationNames.Items.Clear();
            }

            // The list combo is reset before new names are added, so lists from a previously
            // selected web never stay mixed in.
            UtilHelper.ResetComboxControl(cmbListName4EventBinding, ConstantsBWConfiguration.SELECTED_ALL);
            if (!ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVO4WebNames.id))
            {
                StrItemVO temStrItemVO4SiteCollection = (StrItemVO)cmbSiteCollections4EventBinding.SelectedItem;
                string rootWebURL = temStrItemVO4SiteCollection.id;
                String webID = ((StrItemVO)cmbWebName4EventBinding.SelectedItem).id;
                // The web id is parsed with new Guid, which throws a FormatException for text that
                // is not in GUID form; the placeholder check above keeps that entry away from this
                // line.
                List<StrItemVO> lsListNames = iSpWebListManagement.GetListNamesByWebID(rootWebURL, new Guid(webID));
                if (lsListNames != null && lsListNames.Count > 0)
                {
                    cmbListName4EventBinding.Items.AddRange(lsListNames.ToArray());
                    // Widens the drop-down so long list names fit; it runs only when at least one
                    // list was returned.
                    UtilHelper.AdjustComboBoxDropDownListWidth(cmbListName4EventBinding);
                }
            }
        }

        /// <summary>
        /// Switches modify, delete and purge together; it is used when the configuration table
        /// becomes empty or is about to receive rows.
        /// </summary>
        private void EnableJMSUpdateDeleteButton(bool isEnable)
        {
            btnJMSConfModify.Enabled = isEnable;
            btnJMSConfDelete.Enabled = isEnable;
            Btn_PurgeAll.Enabled = isEnable;
        }

        /// <summary>
        /// Used when there is nothing to show: the table is emptied, the three action buttons are
        /// disabled, and an information box is shown. The parameter has the same name as the form
        /// field, and callers pass that field.
        /// </summary>
        private void PromptWindow4NoJMSConfiguration(ListView lsViewNotificationEMSConfig)
        {
            lsViewNotificationEMSConfig.Items.Clear();
            EnableJMSUpdateDeleteButton(false);
            MessageBox.Show("There is no JMS Server Configuration information associated with the all Web Applications and the Site Collections in the current SharePoint farm", "View JMS Server Configuration Information"
                , MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Rebuilds the configuration table from a farm snapshot. Each web application contributes
        /// one EMSConfigurationInfoVO per site collection entry in WebSiteWithEMSConfigs, carrying
        /// the application name and GUID, the site collection StrItemVO and its EmsConfig. The
        /// flattened list goes to AddRowData2List. It is public so code holding a reference to this
        /// form can call it.
        /// </summary>
        public void ListEMSConfigInformation(List<WebApplicationsVO> lsWebApplicationsVO)
        {
            try
            {
                // Clear the list object first
                lsViewNotificationEMSConfig.Items.Clear();

                List<EMSConfigurationInfoVO> lsEMSConfigInfoVO = new List<EMSConfigurationInfoVO>();

                // A null or empty snapshot shows the "no configuration" prompt and leaves before
                // any row is built.
                if (lsWebApplicationsVO == null || (lsWebApplicationsVO != null && lsWebApplicationsVO.Count <= 0))
                {
                    PromptWindow4NoJMSConfiguration(lsViewNotificationEMSConfig);
                    return;
                }

                foreach (WebApplicationsVO applicationsVO in lsWebApplicationsVO)
                {
                    List<WebSiteWithEMSConfigVO> varWebSitesWithEMSConfigs
                        = applicationsVO.WebSiteWithEMSConfigs;

                    // Web applications with a null or empty site collection list add no rows, so a
                    // farm where none has a configuration ends in AddRowData2List's empty-list
                    // prompt.
                    if (varWebSitesWithEMSConfigs != null && varWebSitesWithEMSConfigs.Count > 0)
                    {
                        foreach (WebSiteWithEMSConfigVO varWebSiteWithEMSConfigVO in varWebSitesWithEMSConfigs)
                        {
                            EMSConfigurationInfoVO emsConfigurationInfoVO = new EMSConfigurationInfoVO();
                            emsConfigurationInfoVO.WebApplicationName = applicationsVO.WebApplicationName;
                            emsConfigurationInfoVO.WebApplicationGUID = applicationsVO.WebApplicationGUID;

                            emsConfigurationInfoVO.SiteCollectionItemVO = varWebSiteWithEMSConfigVO.StrItemVOSiteCollection;
                            emsConfigurationInfoVO.EmsConfig = varWebSiteWithEMSConfigVO.EmsConfig;

                            lsEMSConfigInfoVO.Add(emsConfigurationInfoVO);
                        }
                    }
                }

                AddRowData2List(lsEMSConfigInfoVO);

                // Modify and delete follow the final row count. Purge All is not touched here, so
                // it keeps the state AddRowData2List gave it. For example, if every entry had a
                // null EmsConfig, AddRowData2List enabled all three buttons but added no rows, and
                // this block then disables only modify and delete.
                if (lsViewNotificationEMSConfig != null && lsViewNotificationEMSConfig.Items != null
                    && lsViewNotificationEMSConfig.Items.Count > 0)
                {
                    btnJMSConfModify.Enabled = true;
                    btnJMSConfDelete.Enabled = true;
                }
                else
                {
                    btnJMSConfModify.Enabled = false;
                    btnJMSConfDelete.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        /// <summary>
        /// Appends one row per entry whose EmsConfig is not null. The subitems follow the
        /// designer's column order: index, web application, site collection name, provider URL,
        /// user name, client ID, JNDI flag, four JNDI fields, SSL flag, then three SSL fields. The
        /// Tag keeps the whole EMSConfigurationInfoVO for modify, delete and tab switching.
        /// </summary>
        private void AddRowData2List(List<EMSConfigurationInfoVO> lsEMSConfigInfoVO)
        {
            if (lsEMSConfigInfoVO == null || (lsEMSConfigInfoVO != null && lsEMSConfigInfoVO.Count == 0))
            {
                PromptWindow4NoJMSConfiguration(lsViewNotificationEMSConfig);
                return;
            }

            EnableJMSUpdateDeleteButton(true);

            // Numbering continues after any rows already in the table; from
            // ListEMSConfigInformation the table was just cleared, so it starts at 1.
            int currTableLen = lsViewNotificationEMSConfig.Items.Count;

            try
            {
                int addStep = 0;
                foreach (EMSConfigurationInfoVO varEMSConfigInfoVO in lsEMSConfigInfoVO)
                {
                    EMSConfig emsConfig = varEMSConfigInfoVO.EmsConfig;

                    // Entries without a configuration are skipped without using up a number: with
                    // currTableLen 0 and three entries whose second EmsConfig is null, the rows
                    // shown are numbered 1 and 2.
                    if (emsConfig == null)
                    {
                        continue;
                    }
                    // addStep is post-incremented, so the first added row gets addStep 0 +
                    // currTableLen + 1.
                    ListViewItem itemConfig = new ListViewItem((addStep++ + currTableLen + 1).ToString());
                    itemConfig.Tag = varEMSConfigInfoVO;
                    itemConfig.SubItems.Add(varEMSConfigInfoVO.WebApplicationName);
                    itemConfig.SubItems.Add(varEMSConfigInfoVO.SiteCollectionItemVO.name);
                    itemConfig.SubItems.Add(emsConfig.ProviderURL);
                    itemConfig.SubItems.Add(emsConfig.EMSUserName);
                    itemConfig.SubItems.Add(emsConfig.ClientID);

                    // Booleans are shown as "Y" or "N" in the "Used JNDI" column; the SSL flag
                    // below is shown the same way.
                    if (emsConfig.UsedJNDI)
                    {
                        itemConfig.SubItems.Add("Y");
                    }
                    else
                    {
                        itemConfig.SubItems.Add("N");
                    }

                    itemConfig.SubItems.Add(emsConfig.JNDIContextURL);
                    itemConfig.SubItems.Add(emsConfig.JNDIContextFactory);
                    itemConfig.SubItems.Add(emsConfig.JNDITopicConnectionFactory);
                    itemConfig.SubItems.Add(emsConfig.JNDIQueueConnectionFactory);
                    itemConfig.SubItems.Add(emsConfig.JNDIUsername);
                    if (emsConfig.UsedSSL)
                    {
                        itemConfig.SubItems.Add("Y");
                    }
                    else
                    {
                        itemConfig.SubItems.Add("N");
                    }

                    itemConfig.SubItems.Add(emsConfig.SSLCertsPath);
                    itemConfig.SubItems.Add(emsConfig.SSLIdentity);
                    itemConfig.SubItems.Add(emsConfig.SSLTargetHostname);

                    lsViewNotificationEMSConfig.Items.Add(itemConfig);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        /// <summary>
        /// Opens the add dialog modally with this form and the cached farm snapshot. Validation for
        /// ADD always passes, so the check only keeps the same shape as the other buttons. Nothing
        /// is refreshed here after the dialog closes.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            LogManagement.WriteLine("Enter btnAdd_Click method", LogLevel.DEBUG, "JMS Management Tool");

            if (!ValidateJMSConfigInfo(ConstantsBWConfiguration.OPERATION_TYPE_ADD))
            {
                return;
            }

            MaintainEMSConfigurationForm maintainEMSConfigurationForm =
                new MaintainEMSConfigurationForm(this, lsWebApplicationsVO);
            maintainEMSConfigurationForm.Text = "Add JMS Configuration Information";
            maintainEMSConfigurationForm.ShowDialog();

            LogManagement.WriteLine("Exit btnAdd_Click method", LogLevel.DEBUG, "JMS Management Tool");
        }


        /// <summary>
        /// Modify works on the single checked row. Validation has already made sure exactly one row
        /// is checked. The row's Tag must be an EMSConfigurationInfoVO, and the dialog is opened in
        /// modify mode with the last argument set to true.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            if (!ValidateJMSConfigInfo(ConstantsBWConfiguration.OPERATION_TYPE_UPDATE))
            {
                return;
            }

            ListViewItem itemConfig = null;

            try
            {
                if (lsViewNotificationEMSConfig != null && lsViewNotificationEMSConfig.CheckedItems.Count > 0)
                {
                    itemConfig = lsViewNotificationEMSConfig.CheckedItems[0];
                    object tmpTag = itemConfig.Tag;
                    // Rows are built only by AddRowData2List, which sets this Tag type; if the Tag
                    // is anything else, nothing happens and no message is shown.
                    if (tmpTag != null && tmpTag is EMSConfigurationInfoVO)
                    {
                        bool isMdOper = true;
                        MaintainEMSConfigurationForm maintainEMSConfigurationForm =
                            new MaintainEMSConfigurationForm(this, (EMSConfigurationInfoVO)tmpTag, isMdOper);
                        maintainEMSConfigurationForm.Text = "Modify JMS Configuration Information";
                        maintainEMSConfigurationForm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception with an empty message is not shown to the user, but both the
                // message and the stack trace are still logged.
                if (!(ex.Message.Equals("")))
                {
                    MessageBox.Show(ex.Message);
                }
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

        }

        /// <summary>
        /// Deletes the server configuration of every checked row after a Yes/No confirmation, then
        /// reloads the farm snapshot and the table. If the destination tab currently shows the site
        /// collection whose row was handled last, both dependent tabs are re-seeded from that row.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {

            if (!ValidateJMSConfigInfo(ConstantsBWConfiguration.OPERATION_TYPE_DELETE))
            {
                return;
            }

            DialogResult rst = MessageBox.Show("Would you like to delete the selected JMS Configuration?", "Delete JMS Configuration Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes carries on; No ends the click without changes.
            if (rst.Equals(DialogResult.Cancel) || rst.Equals(DialogResult.No))
            {
                return;
            }

            try
            {
                string rootWebUrl = null;
                if (lsViewNotificationEMSConfig != null && lsViewNotificationEMSConfig.CheckedItems.Count > 0)
                {
                    object tmpTag = null;
                    foreach (ListViewItem et in lsViewNotificationEMSConfig.CheckedItems)
                    {
                        tmpTag = et.Tag;
                        if (tmpTag != null && tmpTag is EMSConfigurationInfoVO)
                        {
                            EMSConfigurationInfoVO emsConfigurationInfoVO = (EMSConfigurationInfoVO)tmpTag;
                            rootWebUrl = emsConfigurationInfoVO.SiteCollectionItemVO.id;
                            // The configuration is removed by the site collection's root web URL,
                            // with null as the second argument. If a call throws, the loop stops,
                            // later checked rows are not deleted, and the reload below is skipped.
                            emsServerConfigManagement.DeleteEMSServerConfigInfo4RootWeb(rootWebUrl, null);
                        }
                    }
                    MessageBox.Show("The selected JMS configuration has been deleted successfully.", "Delete JMS Configuration");

                    // The farm is read again rather than the rows being removed locally, so the
                    // numbering and the Tag objects match the stored state.
                    lsWebApplicationsVO = iSpWebListManagement.GetAllWebApplications4LocalFarm();
                    ListEMSConfigInformation(lsWebApplicationsVO);

                    if (cmbSiteCollections4JMSDes.SelectedItem != null)
                    {
                        StrItemVO selItemVO = (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;

                        // rootWebUrl and tmpTag hold the values from the last checked row in the
                        // loop. For example, when rows A and B are deleted, only B's site
                        // collection is compared with the destination tab's selection.
                        if (string.Compare(rootWebUrl, selItemVO.id) == 0 && tmpTag != null && tmpTag is EMSConfigurationInfoVO)
                        {
                            EMSConfigurationInfoVO temObj = (EMSConfigurationInfoVO)tmpTag;
                            ResetJMSDestinationAndEventHandlerConfigTab(temObj);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                if (!(ex.Message.Equals("")))
                {
                    MessageBox.Show(ex.Message);
                }
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        /// <summary>
        /// After a warning confirmation, calls the purge service that removes the stored
        /// configuration and event handler data for the farm. It then reloads the configuration
        /// table from the farm and empties the event handler table.
        /// </summary>
        private void Btn_PurgeAll_Click(object sender, EventArgs e)
        {
            string msg = "Do you want to purge all the JMS configuration and event handler for TIBCO BW plugin information in SharePoint server(Farm)?";
            DialogResult dlgrst = MessageBox.Show(this, msg, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dlgrst == DialogResult.Yes)
            {
                PurgeBWConfigurationToolDataService iPurgeBWConfigurationToolDataService =
                    new PurgeBWConfigurationToolDataService();
                string rst = iPurgeBWConfigurationToolDataService.PurgeAllBWConfigurationToolData();
                LogManagement.WriteLine(@"Purge data result:" + rst, LogLevel.INFO, "JMS Management Tool");
                // Only the exact string "Success" (case-sensitive) counts as a clean result; any
                // other text is shown to the user, and the reload still follows.
                if (!"Success".Equals(rst))
                {
                    MessageBox.Show(this, "Purge data result:" + rst, "Information", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
                lsWebApplicationsVO = iSpWebListManagement.GetAllWebApplications4LocalFarm();
                ListEMSConfigInformation(lsWebApplicationsVO);

                // Only the event handler table is cleared here; the destination table keeps its
                // rows until its next refresh.
                if (lsViewListOperationNames != null)
                {
                    lsViewListOperationNames.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Validate the user input for the JMS Destination Information
        /// </summary>
        /// <param name="operationType">the operation type</param>
        /// <returns></returns>
        private bool ValidateJMSDesInput(string operationType)
        {
            // Checks run in a fixed order, and the first failure shows its message and returns
            // false. The order is: web application, site collection and web must not be the
            // NOT_SELECTED_NAME placeholder. Add also needs a specific notification type and
            // connection factory type, while the list may stay on its "all" entry. Update needs
            // exactly one checked row, and delete needs at least one.
            bool rst = true;

            string operationTypeTitle = "";
            if (ConstantsBWConfiguration.OPERATION_TYPE_DELETE.Equals(operationType))
            {
                operationTypeTitle = "Delete JMS Destination Configuration Error";
            }
            else if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
            {
                operationTypeTitle = "Modify JMS Destination Configuration Error";
            }
            else if (ConstantsBWConfiguration.OPERATION_TYPE_ADD.Equals(operationType))
            {
                operationTypeTitle = "Add JMS Destination Configuration Error";
            }
            else
            {
                operationTypeTitle = "View JMS Destination Configuration Error";
            }

            StrItemVO tmpStrItemVOWebApp = (StrItemVO)cmbWebApplications4JMSDes.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(tmpStrItemVOWebApp.id))
            {
                MessageBox.Show("Please select a Web Application name from the SharePoint Web Applications drop-down list.", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            StrItemVO tmpStrItemVOSiteCollection = (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(tmpStrItemVOSiteCollection.id))
            {
                MessageBox.Show("Please select a Site Collection name from the SharePoint Site Collections drop-down list.", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            StrItemVO tmpStrItemVOWebName = (StrItemVO)cmbWebnames4JMSDes.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(tmpStrItemVOWebName.id))
            {
                MessageBox.Show("Please select a Web Name from the Web Name drop-down list.", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Add refuses the SELECTED_ALL entries because one destination name is stored for one
            // notification type and one factory type.
            if (ConstantsBWConfiguration.OPERATION_TYPE_ADD.Equals(operationType))
            {
                StrItemVO tmpStrItemVONotiEventType = (StrItemVO)cmbNotificationType4JMSDes.SelectedItem;

                if (ConstantsBWConfiguration.SELECTED_ALL.Equals(tmpStrItemVONotiEventType.id))
                {
                    MessageBox.Show("Please select notification type if you want to add JMS destination information!", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                StrItemVO tmpStrItemVOConnFactoryType = (StrItemVO)cmbJMSConnectionFactoryType.SelectedItem;

                if (ConstantsBWConfiguration.SELECTED_ALL.Equals(tmpStrItemVOConnFactoryType.id))
                {
                    MessageBox.Show("Please select connection factory type if you want to add JMS destination information!", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
            {
                if (lsViewListJMSDestination.CheckedItems != null && lsViewListJMSDestination.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Please select an entry from the table to modify the JMS Destination Configuration information", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (lsViewListJMSDestination.CheckedItems != null && lsViewListJMSDestination.CheckedItems.Count > 1)
                {
                    MessageBox.Show("Please select only one entry from the table to modify the JMS Destination Configuration information", operationTypeTitle,
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (ConstantsBWConfiguration.OPERATION_TYPE_DELETE.Equals(operationType))
            {
                if (lsViewListJMSDestination.CheckedItems != null && lsViewListJMSDestination.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Please select an entry from the table to delete the JMS Destination Configuration information", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }

            return rst;
        }

        /// <summary>
        /// Rebuilds the destination table from the six combos of the second tab. When the list is
        /// on SELECTED_ALL, the web-level lookups are used, which return every list of the web that
        /// has a destination. A specific list uses one lookup per notification and factory type.
        /// The SELECTED_ALL entries in the notification and factory combos expand into loops over
        /// the constant arrays.
        /// </summary>
        public void RefreshJMSDestinationListView(bool popMessageBox)
        {
            List<JMSDestinationVO> lsJMSDesVO = new List<JMSDestinationVO>();
            try
            {
                StrItemVO temItemVOSiteCollection =
                    (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;

                // With no site collection selected, the method returns from inside the try, and
                // the table keeps whatever rows it had.
                if (temItemVOSiteCollection == null)
                {
                    return;
                }

                String rootWebUrl = ((StrItemVO)temItemVOSiteCollection).id;


                // The value shown in the server URL column comes from this configuration: the JNDI
                // context URL when JNDI is used, otherwise the provider URL. It stays empty when
                // the site collection has no configuration.
                EMSConfig tmpEmsConfig = emsServerConfigManagement.GetEMSServerConfigInfoByKey4RootWeb(rootWebUrl);
                String emsServerURL = "";
                if (tmpEmsConfig != null)
                {
                    if (tmpEmsConfig.UsedJNDI)
                    {
                        emsServerURL = tmpEmsConfig.JNDIContextURL;
                    }
                    else
                    {
                        emsServerURL = tmpEmsConfig.ProviderURL;
                    }
                }

                StrItemVO strItemVOWeb = (StrItemVO)cmbWebnames4JMSDes.SelectedItem;
                StrItemVO strItemVOList = (StrItemVO)cmbListName4JMSDes.SelectedItem;
                StrItemVO strItemVONoti = (StrItemVO)cmbNotificationType4JMSDes.SelectedItem;
                var webApplication = (StrItemVO)cmbWebApplications4JMSDes.SelectedItem;
                StrItemVO strItemVOJMSConnFactType = (StrItemVO)cmbJMSConnectionFactoryType.SelectedItem;

                // Web-level branch. For example, with the notification and factory combos both on
                // SELECTED_ALL and a notification array of N entries, AddJMSDestinationObj4Web
                // runs 2 × (N − 1) times, once for topic and once for queue per type.
                if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOList.id))
                {
                    if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVONoti.id))
                    {
                        // Both arrays are walked from index 1, so the entry at index 0 is never
                        // sent as a notification type.
                        for (int i = 1; i < ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE.Length; i++)
                        {
                            // At web level, "all factory types" expands to the topic and queue
                            // constants only, not to the CONNECTION_FACTORY_TYPE array used in the
                            // list branch.
                            if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOJMSConnFactType.id))
                            {
                                this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                              webApplication.id,
                                                              webApplication.name,
                                                              temItemVOSiteCollection.name,
                                                              rootWebUrl,
                                                              strItemVOWeb.name,
                                                              strItemVOWeb.id,
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i],
                                                              emsServerURL,
                                                              ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE_TOPIC);
                                this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                              webApplication.id,
                                                              webApplication.name,
                                                              temItemVOSiteCollection.name,
                                                              rootWebUrl,
                                                              strItemVOWeb.name,
                                                              strItemVOWeb.id,
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i],
                                                              emsServerURL,
                                                              ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE_QUEUE);
                            }
                            else
                            {
                                this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                              webApplication.id,
                                                              webApplication.name,
                                                              temItemVOSiteCollection.name,
                                                              rootWebUrl,
                                                              strItemVOWeb.name,
                                                              strItemVOWeb.id,
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                                              ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i],
                                                              emsServerURL,
                                                              strItemVOJMSConnFactType.id);
                            }
                        }
                    }
                    else
                    {
                        if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOJMSConnFactType.id))
                        {
                            this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                          webApplication.id,
                                                          webApplication.name,
                                                          temItemVOSiteCollection.name,
                                                          rootWebUrl,
                                                          strItemVOWeb.name,
                                                          strItemVOWeb.id,
                                                          strItemVONoti.id,
                                                          strItemVONoti.name,
                                                          emsServerURL,
                                                          ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE_TOPIC);
                            this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                          webApplication.id,
                                                          webApplication.name,
                                                          temItemVOSiteCollection.name,
                                                          rootWebUrl,
                                                          strItemVOWeb.name,
                                                          strItemVOWeb.id,
                                                          strItemVONoti.id,
                                                          strItemVONoti.name,
                                                          emsServerURL,
                                                          ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE_QUEUE);
                        }
                        else
                        {
                            this.AddJMSDestinationObj4Web(lsJMSDesVO,
                                                         webApplication.id,
                                                         webApplication.name,
                                                         temItemVOSiteCollection.name,
                                                         rootWebUrl,
                                                         strItemVOWeb.name,
                                                         strItemVOWeb.id,
                                                         strItemVONoti.id,
                                                         strItemVONoti.name,
                                                         emsServerURL,
                                                         strItemVOJMSConnFactType.id);
                        }
                    }
                }
                else
                {
                    // List-level branch: AddJMSDestinationObj4List is called once per combination
                    // of notification type and factory type, and each call adds a row only when a
                    // destination name is stored for that combination.
                    if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVONoti.id))
                    {
                        for (int i = 1; i < ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE.Length; i++)
                        {
                            if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOJMSConnFactType.id))
                            {
                                // The factory type array is also walked from index 1 here, so the
                                // entry at index 0 is never used as a factory type.
                                for (int j = 1; j < ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE.Length; j++)
                                {
                                    emsServerConfigManagement.GetEMSDestinationNameByKey4List(
                                        rootWebUrl, true, strItemVOWeb.id,
                                        strItemVOList.id,
                                        ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                        ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[j]);

                                    this.AddJMSDestinationObj4List(lsJMSDesVO,
                                                                   webApplication.id,
                                                                   webApplication.name,
                                                                   temItemVOSiteCollection.name,
                                                                   rootWebUrl,
                                                                   strItemVOWeb.name,
                                                                   strItemVOWeb.id,
                                                                   strItemVOList.name,
                                                                   strItemVOList.id,
                                                                   ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                                                   ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i],
                                                                   emsServerURL,
                                                                   ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[j]);
                                }
                            }
                            else
                            {
                                emsServerConfigManagement.GetEMSDestinationNameByKey4List(
                                        rootWebUrl, true, strItemVOWeb.id,
                                        strItemVOList.id,
                                        ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                        strItemVOJMSConnFactType.id);

                                this.AddJMSDestinationObj4List(lsJMSDesVO,
                                                               webApplication.id,
                                                               webApplication.name,
                                                               temItemVOSiteCollection.name,
                                                               rootWebUrl,
                                                               strItemVOWeb.name,
                                                               strItemVOWeb.id,
                                                               strItemVOList.name,
                                                               strItemVOList.id,
                                                               ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i],
                                                               ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i],
                                                               emsServerURL,
                                                               strItemVOJMSConnFactType.id);
                            }
                        }
                    }
                    else if (ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOJMSConnFactType.id))
                    {
                        for (int i = 1; i < ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE.Length; i++)
                        {
                            emsServerConfigManagement.GetEMSDestinationNameByKey4List(
                                       rootWebUrl, true, strItemVOWeb.id,
                                       strItemVOList.id,
                                       strItemVONoti.id,
                                       ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[i]);

                            this.AddJMSDestinationObj4List(lsJMSDesVO,
                                                               webApplication.id,
                                                               webApplication.name,
                                                               temItemVOSiteCollection.name,
                                                               rootWebUrl,
                                                               strItemVOWeb.name,
                                                               strItemVOWeb.id,
                                                               strItemVOList.name,
                                                               strItemVOList.id,
                                                               strItemVONoti.id,
                                                               strItemVONoti.name,
                                                               emsServerURL,
                                                               ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[i]);

                        }
                    }
                    else
                    {
                        emsServerConfigManagement.GetEMSDestinationNameByKey4List(
                                       rootWebUrl, true, strItemVOWeb.id,
                                       strItemVOList.id,
                                       strItemVONoti.id,
                                       strItemVOJMSConnFactType.id);

                        this.AddJMSDestinationObj4List(lsJMSDesVO,
                                                       webApplication.id,
                                                       webApplication.name,
                                                       temItemVOSiteCollection.name,
                                                       rootWebUrl,
                                                       strItemVOWeb.name,
                                                       strItemVOWeb.id,
                                                       strItemVOList.name,
                                                       strItemVOList.id,
                                                       strItemVONoti.id,
                                                       strItemVONoti.name,
                                                       emsServerURL,
                                                       strItemVOJMSConnFactType.id);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

            // An empty result clears the table instead of leaving rows from the previous
            // selection.
            if (lsJMSDesVO != null && lsJMSDesVO.Count > 0)
            {
                ShowJMSDestinationInfo2ListView(lsJMSDesVO);
            }
            else
            {
                lsViewListJMSDestination.Items.Clear();
            }
        }

        /// <summary>
        /// Asks for every list under one web that has a destination for the given notification and
        /// factory type. Each returned string array becomes a row: element 0 is the list GUID,
        /// element 1 the list name, element 2 the destination name. A null root URL, web GUID or
        /// notification id, or a web id that UtilHelper.IsGuid rejects, adds nothing.
        /// </summary>
        private void AddJMSDestinationObj4Web(List<JMSDestinationVO> lsJMSDesVO,
                                              string webApplicationID,
                                              string webApplicationName,
                                              string rootWebURLName,
                                              string rootWebURL,
                                              string webURL,
                                              string webGUID,
                                              string notificationTypeID,
                                              string notificationTypeName,
                                              string emsServerURL,
                                              string connectionFactoryType)
        {
            bool isLink2List = true;
            if (rootWebURL == null || webGUID == null
                || notificationTypeID == null)
            {
                return;
            }

            if (!UtilHelper.IsGuid(webGUID))
            {
                return;
            }

            // isLink2List is passed as true, the same flag the list-level lookups pass as a
            // literal.
            List<string[]> lsStrArrayDesName4Web
                = emsServerConfigManagement.GetEMSDestinationNameByWeb(rootWebURL, isLink2List, webGUID,
                                                                       notificationTypeID, connectionFactoryType);
            if (lsStrArrayDesName4Web != null && lsStrArrayDesName4Web.Count > 0)
            {
                foreach (String[] strValArr in lsStrArrayDesName4Web)
                {
                    JMSDestinationVO varJMSDestinationVO = new JMSDestinationVO();
                    varJMSDestinationVO.WebApplicationID = webApplicationID;
                    varJMSDestinationVO.WebApplicationName = webApplicationName;
                    varJMSDestinationVO.RootWebName = rootWebURLName;
                    varJMSDestinationVO.RootWeb = rootWebURL;
                    varJMSDestinationVO.WebName = webURL;
                    varJMSDestinationVO.WebGUID = webGUID;
                    varJMSDestinationVO.ListGUID = strValArr[0];
                    varJMSDestinationVO.ListName = strValArr[1];
                    varJMSDestinationVO.NotificationTypeID = notificationTypeID;
                    varJMSDestinationVO.NotificationTypeName = notificationTypeName;
                    varJMSDestinationVO.ConnectionFactoryType = connectionFactoryType;
                    varJMSDestinationVO.DestinationName = strValArr[2];
                    varJMSDestinationVO.EmsServerURL = emsServerURL;

                    lsJMSDesVO.Add(varJMSDestinationVO);
                }
            }
            return;
        }

        /// <summary>
        /// Adds at most one row: the destination name is looked up for the exact root web, web,
        /// list, notification and factory type, and the row is added only if the name has a
        /// non-blank value after trimming.
        /// </summary>
        private void AddJMSDestinationObj4List(List<JMSDestinationVO> lsJMSDesVO,
                                               string webApplicationID,
                                                string webApplicationName,
                                                string rootWebURLName,
                                                string rootWebURL,
                                                string webURL,
                                                string webGUID,
                                                string listName,
                                                string listGUID,
                                                string notificationTypeID,
                                                string notificationTypeName,
                                                string emsServerURL,
                                                string connectionFactoryType)
        {
            string destinationName
                = emsServerConfigManagement.GetEMSDestinationNameByKey4List(rootWebURL, true, webGUID,
                                                                            listGUID, notificationTypeID, connectionFactoryType);
            if (destinationName != null && destinationName.Trim().Length > 0)
            {
                JMSDestinationVO varJMSDestinationVO = new JMSDestinationVO();
                varJMSDestinationVO.WebApplicationID = webApplicationID;
                varJMSDestinationVO.WebApplicationName = webApplicationName;
                varJMSDestinationVO.RootWebName = rootWebURLName;
                varJMSDestinationVO.RootWeb = rootWebURL;
                varJMSDestinationVO.WebName = webURL;
                varJMSDestinationVO.WebGUID = webGUID;
                varJMSDestinationVO.ListName = listName;
                varJMSDestinationVO.ListGUID = listGUID;
                varJMSDestinationVO.NotificationTypeID = notificationTypeID;
                varJMSDestinationVO.NotificationTypeName = notificationTypeName;
                varJMSDestinationVO.DestinationName = destinationName;
                varJMSDestinationVO.EmsServerURL = emsServerURL;
                varJMSDestinationVO.ConnectionFactoryType = connectionFactoryType;

                lsJMSDesVO.Add(varJMSDestinationVO);
            }

            return;
        }



        /// <summary>
        /// Replaces the table contents. Because it clears first, currTableLen is 0 and rows are
        /// numbered from 1; a null entry is skipped without using up a number. Each row's Tag keeps
        /// the JMSDestinationVO, which delete and modify read instead of the combos. The second
        /// subitem is RootWeb and the sixth is EmsServerURL.
        /// </summary>
        private void ShowJMSDestinationInfo2ListView(List<JMSDestinationVO> lsJMSDesVO)
        {
            lsViewListJMSDestination.Items.Clear();

            int currTableLen = lsViewListJMSDestination.Items.Count;

            try
            {
                int addStep = 0;
                foreach (JMSDestinationVO varJMSDestinationVO in lsJMSDesVO)
                {
                    if (varJMSDestinationVO == null)
                    {
                        continue;
                    }
                    ListViewItem item = new ListViewItem((addStep++ + currTableLen + 1).ToString());
                    item.Tag = varJMSDestinationVO;

                    item.SubItems.Add(varJMSDestinationVO.WebApplicationName);
                    item.SubItems.Add(varJMSDestinationVO.RootWeb);
                    item.SubItems.Add(varJMSDestinationVO.WebName);
                    item.SubItems.Add(varJMSDestinationVO.ListName);
                    item.SubItems.Add(varJMSDestinationVO.EmsServerURL);
                    item.SubItems.Add(varJMSDestinationVO.DestinationName);
                    item.SubItems.Add(varJMSDestinationVO.NotificationTypeName);
                    item.SubItems.Add(varJMSDestinationVO.ConnectionFactoryType);
                    lsViewListJMSDestination.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        /// <summary>
        /// Validates the add case, then opens the destination dialog in ADD mode with a
        /// JMSDestinationVO built from the current combo values. After the modal dialog closes, the
        /// modify and delete buttons are set from the table row count.
        /// </summary>
        private void btnAddJMSDestination_Click(object sender, EventArgs e)
        {
            if (!ValidateJMSDesInput(ConstantsBWConfiguration.OPERATION_TYPE_ADD))
            {
                return;
            }

            JMSDestinationVO varJMSDestinationVO = null;
            try
            {
                // Prepare the bingding information
                varJMSDestinationVO = GetJMSDestinationRelatedInfo();
                // Show Maintain EMS Destination Name Form
                MaintainEMSDestinationNameForm emsDestinationNameForm = new MaintainEMSDestinationNameForm(this,
                    varJMSDestinationVO, ConstantsBWConfiguration.OPERATION_TYPE_ADD);
                emsDestinationNameForm.ShowDialog();
                UpdateModifyAndDeleteButtonStatus4JMSDestination();
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                MessageBox.Show(ex.Message, "Error Message");
            }
        }

        /// <summary>
        /// Modify edits the destination kept in the checked row's Tag, not the current combo
        /// values, so the dialog gets exactly the key that produced that row.
        /// </summary>
        private void btnUpdateJMSDes_Click(object sender, EventArgs e)
        {
            if (!ValidateJMSDesInput(ConstantsBWConfiguration.OPERATION_TYPE_UPDATE))
            {
                return;
            }

            ListViewItem itemConfig = null;

            try
            {
                if (lsViewListJMSDestination != null && lsViewListJMSDestination.CheckedItems.Count > 0)
                {
                    itemConfig = lsViewListJMSDestination.CheckedItems[0];
                    object tmpTag = itemConfig.Tag;
                    if (tmpTag != null && tmpTag is JMSDestinationVO)
                    {
                        MaintainEMSDestinationNameForm emsDestinationNameForm = new MaintainEMSDestinationNameForm(this,
                            (JMSDestinationVO)tmpTag, ConstantsBWConfiguration.OPERATION_TYPE_UPDATE);
                        emsDestinationNameForm.ShowDialog();
                        UpdateModifyAndDeleteButtonStatus4JMSDestination();
                    }
                }
                else
                {
                    // Validation for UPDATE already requires one checked row, so this branch only
                    // runs if the table reports no checked rows at this point.
                    MessageBox.Show("Please select the list item which you want to modify.", "Warning");
                    return;
                }

            }
            catch (Exception ex)
            {
                if (!(ex.Message.Equals("")))
                {
                    MessageBox.Show(ex.Message);
                }
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

        }


        /// <summary>
        /// Deletes the destination name of every checked row after a Yes/No confirmation. Each
        /// delete uses the key stored in the row's Tag: root web, web GUID, list GUID, notification
        /// id and factory type. The refresh and the button update run after both success and
        /// failure, so the table shows what is stored now.
        /// </summary>
        private void btnDeleteJMSDes_Click(object sender, EventArgs e)
        {
            if (!ValidateJMSDesInput(ConstantsBWConfiguration.OPERATION_TYPE_DELETE))
            {
                return;
            }

            DialogResult rst = MessageBox.Show("Would you like to delete the selected JMS Destination Names?", "Delete JMS Destination Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (rst.Equals(DialogResult.Cancel) || rst.Equals(DialogResult.No))
            {
                return;
            }

            try
            {

                foreach (ListViewItem et in lsViewListJMSDestination.CheckedItems)
                {
                    object tmpTag = et.Tag;
                    // The Tag is cast directly; every row built by ShowJMSDestinationInfo2ListView
                    // carries a JMSDestinationVO.
                    JMSDestinationVO varJMSDestinationVO = (JMSDestinationVO)tmpTag;
                    string rootWeb = varJMSDestinationVO.RootWeb;
                    string webGUID = varJMSDestinationVO.WebGUID;
                    string listGUID = varJMSDestinationVO.ListGUID;
                    string notificationTypeID = varJMSDestinationVO.NotificationTypeID;
                    string connFactType = varJMSDestinationVO.ConnectionFactoryType;
                    // An exception here ends the loop, so rows after the failing one are not
                    // deleted; the error box reports that failure.
                    emsServerConfigManagement.DeleteEMSDestinationName4List(rootWeb, true, webGUID, listGUID, notificationTypeID, connFactType);
                }

                MessageBox.Show("JMS Destination Name deleted successfully", "Delete JMS Destination", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Delete JMS Destination", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

            this.RefreshJMSDestinationListView(true);
            this.UpdateModifyAndDeleteButtonStatus4JMSDestination();

        }

        /// <summary>
        /// Copies the current selections into a new JMSDestinationVO for the add dialog: names and
        /// ids from the combos, and the site collection's id as RootWeb. WebApplicationID,
        /// DestinationName and EmsServerURL are left unset. The list may be the SELECTED_ALL entry,
        /// because add validation does not check the list combo.
        /// </summary>
        private JMSDestinationVO GetJMSDestinationRelatedInfo()
        {
            JMSDestinationVO varJMSDestinationVO = new JMSDestinationVO();

            StrItemVO tmpItemVoWebApp = (StrItemVO)cmbWebApplications4JMSDes.SelectedItem;
            StrItemVO tmpItemVoSiteCollection = (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;
            StrItemVO tmpItemVoWeb = (StrItemVO)cmbWebnames4JMSDes.SelectedItem;
            StrItemVO tmpItemVoList = (StrItemVO)cmbListName4JMSDes.SelectedItem;
            StrItemVO tmpItemVoNoti = (StrItemVO)cmbNotificationType4JMSDes.SelectedItem;
            StrItemVO tmpItemVOConnFactType = (StrItemVO)cmbJMSConnectionFactoryType.SelectedItem;
            String rootWebUrl = tmpItemVoSiteCollection.id;

            varJMSDestinationVO.WebApplicationName = tmpItemVoWebApp.name;
            varJMSDestinationVO.RootWeb = rootWebUrl;
            varJMSDestinationVO.RootWebName = tmpItemVoSiteCollection.name;
            varJMSDestinationVO.WebName = tmpItemVoWeb.name;
            varJMSDestinationVO.WebGUID = tmpItemVoWeb.id;
            varJMSDestinationVO.ListName = tmpItemVoList.name;
            varJMSDestinationVO.ListGUID = tmpItemVoList.id;
            varJMSDestinationVO.NotificationTypeID = tmpItemVoNoti.id;
            varJMSDestinationVO.NotificationTypeName = tmpItemVoNoti.name;
            varJMSDestinationVO.ConnectionFactoryType = tmpItemVOConnFactType.id;

            return varJMSDestinationVO;
        }

        /// <summary>
        /// Destination tab version of the web-change cascade. The placeholder web empties the table
        /// and enables all three buttons. A real web reloads the list combo after a reset to the
        /// SELECTED_ALL entry.
        /// </summary>
        private void cmbWebnames4JMSDes_SelectedIndexChanged(object sender, EventArgs e)
        {
            StrItemVO temStrItemVO4WebName = (StrItemVO)cmbWebnames4JMSDes.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVO4WebName.id))
            {
                EnableAllButton4JMSDes();
                lsViewListJMSDestination.Items.Clear();
            }

            // Add list name
            UtilHelper.ResetComboxControl(cmbListName4JMSDes, ConstantsBWConfiguration.SELECTED_ALL);
            if (!ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVO4WebName.id))
            {
                StrItemVO temStrItemVO4SiteCollection = (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;
                String rootWebURL = temStrItemVO4SiteCollection.id;
                String webID = ((StrItemVO)cmbWebnames4JMSDes.SelectedItem).id;
                // new Guid throws a FormatException for text not in GUID form; the placeholder
                // check above keeps that entry away from this line.
                List<StrItemVO> lsListNames = iSpWebListManagement.GetListNamesByWebID(rootWebURL, new Guid(webID));
                if (lsListNames != null && lsListNames.Count > 0)
                {
                    cmbListName4JMSDes.Items.AddRange(lsListNames.ToArray());
                    UtilHelper.AdjustComboBoxDropDownListWidth(cmbListName4JMSDes);
                }
            }

        }

        /// <summary>
        /// Pairs NOTIFICATION_EVENT_TYPE_DRP_VALUE[i] as id with
        /// NOTIFICATION_EVENT_TYPE_DRP_NAME[i] as name. The loop runs over the NAME array, so the
        /// VALUE array must be at least as long. The combo is sorted, so SelectedIndex 0 picks the
        /// first item in sorted order.
        /// </summary>
        private void LoadNotificationTypeJMSDestination(ComboBox combox)
        {
            combox.Items.Clear();

            for (int i = 0; i < ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME.Length; i++)
            {
                StrItemVO temStrItem = new StrItemVO();

                temStrItem.id = ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_VALUE[i];
                temStrItem.name = ConstantsBWConfiguration.NOTIFICATION_EVENT_TYPE_DRP_NAME[i];
                combox.Items.Add(temStrItem);
            }

            if (combox != null && combox.Items.Count > 0)
            {
                combox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// A new web application makes the current destination rows stale, so the table is emptied
        /// and all buttons are enabled again; the site collection combo is not reloaded here.
        /// </summary>
        private void cmbWebApplications4JMSDes_SelectedIndexChanged(object sender, EventArgs e)
        {
            lsViewListJMSDestination.Items.Clear();
            EnableAllButton4JMSDes();
        }

        /// <summary>
        /// Refills the web names for the chosen site collection. Selecting the first web raises
        /// cmbWebnames4JMSDes_SelectedIndexChanged, which then rebuilds the list combo. The table
        /// is cleared afterwards.
        /// </summary>
        private void cmbSiteCollections4JMSDes_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopWebNamesByWebCollection(cmbSiteCollections4JMSDes, cmbWebnames4JMSDes, ConstantsBWConfiguration.NOT_SELECTED_NAME);
            lsViewListJMSDestination.Items.Clear();
            EnableAllButton4JMSDes();
        }

        /// <summary>
        /// With rows present, modify and delete are enabled and add keeps its current state. With
        /// no rows, add is enabled and modify and delete are disabled. Callers run this last so
        /// that its decision for modify and delete wins.
        /// </summary>
        private void UpdateModifyAndDeleteButtonStatus4JMSDestination()
        {
            if (lsViewListJMSDestination.Items.Count > 0)
            {
                btnUpdateJMSDes.Enabled = true;
                btnDeleteJMSDes.Enabled = true;
            }
            else
            {
                btnAddJMSDestination.Enabled = true;
                btnUpdateJMSDes.Enabled = false;
                btnDeleteJMSDes.Enabled = false;
            }
        }

        private void EnableAllButton4JMSDes()
        {
            btnAddJMSDestination.Enabled = true;
            btnUpdateJMSDes.Enabled = true;
            btnDeleteJMSDes.Enabled = true;
        }

        /// <summary>
        /// Checks every destination row for a bulk delete; the ItemChecked handler is attached only
        /// to the configuration table, so checking here has no other effects.
        /// </summary>
        private void btnSelectAllJMSDes_Click(object sender, EventArgs e)
        {
            ListView.ListViewItemCollection lsItemCol = lsViewListJMSDestination.Items;

            if (lsItemCol != null && lsItemCol.Count > 0)
            {
                foreach (ListViewItem etx in lsItemCol)
                {
                    etx.Checked = true;
                }
            }
        }

        private void btnSelectNoneJMSDes_Click(object sender, EventArgs e)
        {
            ListView.ListViewItemCollection lsItemCol = lsViewListJMSDestination.Items;

            if (lsItemCol != null && lsItemCol.Count > 0)
            {
                foreach (ListViewItem etx in lsItemCol)
                {
                    etx.Checked = false;
                }
            }
        }


        /// <summary>
        /// Checks the event handler tab's web application, site collection and web, in that order.
        /// UPDATE, used by register, gets the bind messages, and every other operation gets the
        /// view messages. DELETE, used by unregister, also needs a checked binding row. For
        /// example, unregister with no web application selected shows the "View Event Handler
        /// Information" title.
        /// </summary>
        private bool ValidateEventBinding(string operationType)
        {
            bool rst = true;
            StrItemVO temStrItemVOWebApp = (StrItemVO)cmbWebApplications4EventBinding.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVOWebApp.id))
            {
                if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
                {
                    MessageBox.Show("Please select the Web Application to bind or unbind the event handler to or from the desired list.",
                   "Bind Event Handler Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Please select the Web Application before viewing the event handler from the desired list.",
                    "View Event Handler Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }

            StrItemVO temStrItemVOSiteCollection = (StrItemVO)cmbSiteCollections4EventBinding.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVOSiteCollection.id))
            {
                if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
                {
                    MessageBox.Show("Please select the Site Collection to bind or unbind the event handler to or from the desired list.",
                        "Bind Event Handler Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Please select the Site Collection before viewing the event handler from the desired list.",
                        "View Event Handler Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            StrItemVO temStrItemVOWebName = (StrItemVO)cmbWebName4EventBinding.SelectedItem;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVOWebName.id))
            {
                if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
                {
                    MessageBox.Show("Please select a Web Name from the Web Name drop-down list to bind or unbind the event handler to or from the desired list.",
                    "Register Event Handler Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Please select a Web Name from the Web Name drop-down list before viewing the event handler from the desired list.",
                     "View Event Handler Information", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }

            if (ConstantsBWConfiguration.OPERATION_TYPE_DELETE.Equals(operationType))
            {
                if (lsViewListOperationNames.CheckedItems != null && lsViewListOperationNames.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Please select an entry from the table to unregister the Event Handler", "Unregister Event Handler Error",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return rst;
        }

        /// <summary>
        /// Returns the list GUIDs to register. A specific list gives just its id. The SELECTED_ALL
        /// entry gives every list id in the combo except that entry itself. A combo with no items
        /// shows a notice and returns an empty list, which is then passed on to registration.
        /// </summary>
        private List<string> GetListGuid4RegisterEventhandler()
        {
            List<string> lsListGUID4RegEvent = new List<string>();
            StrItemVO temStrItemVOList = (StrItemVO)cmbListName4EventBinding.SelectedItem;

            if (ConstantsBWConfiguration.SELECTED_ALL.Equals(temStrItemVOList.id))
            {
                ComboBox.ObjectCollection lsItemList = cmbListName4EventBinding.Items;
                if (lsItemList != null && lsItemList.Count > 0)
                {
                    foreach (object et in lsItemList)
                    {
                        StrItemVO temItem = (StrItemVO)et;
                        if (!ConstantsBWConfiguration.SELECTED_ALL.Equals(temItem.id))
                        {
                            lsListGUID4RegEvent.Add(temItem.id);
                        }
                    }
                }
                else
                {
                    string operationTypeTitle = "Register Event Handler Error";
                    MessageBox.Show("There is not any available List can be registered", operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            else
            {
                lsListGUID4RegEvent.Add(temStrItemVOList.id);
            }
            return lsListGUID4RegEvent;
        }

        /// <summary>
        /// Builds one RegisterConfig4Lists from the site collection URL, the web GUID, the given
        /// list GUIDs and event types, and the handler assembly and class names. It then registers
        /// or unregisters depending on the action and shows the returned text. An action that
        /// matches neither constant sends nothing but still refreshes.
        /// </summary>
        private void HandlewithEventTypeRegister(string action, List<string> lsListGuid, List<string> lsEventType)
        {
            try
            {
                IRegisterEventHandleManager iRegEventHandleMgr = new RegisterEventHandleManager();

                RegisterConfig4Lists registerConfig4List = new RegisterConfig4Lists();

                StrItemVO temStrItemVOSiteCollection = (StrItemVO)cmbSiteCollections4EventBinding.SelectedItem;
                registerConfig4List.SiteUrl = temStrItemVOSiteCollection.id;
                StrItemVO temStrItemVOWeb = (StrItemVO)cmbWebName4EventBinding.SelectedItem;
                registerConfig4List.WebGUID = temStrItemVOWeb.id;
                registerConfig4List.ListGUIDs = lsListGuid;
                registerConfig4List.EventTypeList = lsEventType;

                // get version number for event handler assemble name
                string asmName = this.GetType().Assembly.GetName().Version.ToString();
                registerConfig4List.AssemblyName = new StringBuilder().Append(ConstantsBWConfiguration.EVENT_HANDLER_ASSEMBLE_NAME_HEAD)
                                                            .Append(asmName)
                                                            .Append(ConstantsBWConfiguration.EVENT_HANDLER_ASSEMBLE_NAME_TAIL).ToString();

                registerConfig4List.Classname = ConstantsBWConfiguration.EVENT_HANDLER_CLASS_NAME;

                if (ConstantsBWConfiguration.REGISTER_EVENT_TYPE.Equals(action))
                {
                    string msgRegEventHd = iRegEventHandleMgr.register4Lists(registerConfig4List);
                    MessageBox.Show(msgRegEventHd, "Register Event Handler", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (ConstantsBWConfiguration.UNREGISTER_EVENT_TYPE.Equals(action))
                {
                    string msgUnegEventHd = iRegEventHandleMgr.unRegister4Lists(registerConfig4List);
                    MessageBox.Show(msgUnegEventHd, "Unregister Event Handler", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Bind Event Handler Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

            // The bindings table is re-read after both success and failure, so it shows the stored
            // state instead of what was requested.
            RefreshListView4EventBinding();
        }

        /// <summary>
        /// Expands the event type choice. If the selected id equals EVENT_TYPE_ARRAY[0], every
        /// later element is returned. For example, with three entries, choosing the first returns
        /// elements 1 and 2. Any other choice returns just that id.
        /// </summary>
        private List<String> GetEventTypeList()
        {
            List<string> lsEveType = new List<String>();
            StrItemVO tmpStrItemVO = (StrItemVO)cmbEventType.SelectedItem;
            if (ConstantsBWConfiguration.EVENT_TYPE_ARRAY[0].Equals(tmpStrItemVO.id))
            {
                for (int i = 1; i < ConstantsBWConfiguration.EVENT_TYPE_ARRAY.Length; i++)
                {
                    lsEveType.Add(ConstantsBWConfiguration.EVENT_TYPE_ARRAY[i]);
                }
            }
            else
            {
                lsEveType.Add(tmpStrItemVO.id);
            }
            return lsEveType;
        }

        /// <summary>
        /// Registers the handler for the selected lists and event types, then recalculates the
        /// register and unregister buttons. When all lists were selected, register is disabled
        /// last. This overrides UpdateUnregisterButtonStatus, which re-enables register for the
        /// SELECTED_ALL list case.
        /// </summary>
        private void btnRegisterEventType_Click(object sender, EventArgs e)
        {

            LogManagement.WriteLine("Registering Event Handler Begin:",
                    LogLevel.DEBUG, "JMS Management Tool");

            if (!ValidateEventBinding(ConstantsBWConfiguration.OPERATION_TYPE_UPDATE))
            {
                return;
            }

            HandlewithEventTypeRegister(ConstantsBWConfiguration.REGISTER_EVENT_TYPE, this.GetListGuid4RegisterEventhandler(), GetEventTypeList());
            UpdateUnregisterButtonStatus();
            StrItemVO temStrItemVOList = (StrItemVO)cmbListName4EventBinding.SelectedItem;
            if (ConstantsBWConfiguration.SELECTED_ALL.Equals(temStrItemVOList.id))
            {
                btnRegisterEventType.Enabled = false;
            }

            LogManagement.WriteLine("Registering Event Handler end.",
                           LogLevel.DEBUG, "JMS Management Tool");
        }

        /// <summary>
        /// Event handler tab version of the site collection cascade: the web names are reloaded
        /// with the placeholder as first entry, and selecting it triggers
        /// cmbWebName_SelectedValueChanged.
        /// </summary>
        private void cmbSiteCollections4EventBinding_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopWebNamesByWebCollection(cmbSiteCollections4EventBinding, cmbWebName4EventBinding, ConstantsBWConfiguration.NOT_SELECTED_NAME);
        }

        /// <summary>
        /// Fills a web name combo for the chosen site collection: placeholder entry plus the webs
        /// from GetWebNames with the second argument true. Nothing happens with no selection. The
        /// placeholder site collection only resets the web combo. Because the combo is sorted, the
        /// placeholder lands in sorted position, and SelectedIndex 0 picks whichever item sorts
        /// first.
        /// </summary>
        private void PopWebNamesByWebCollection(ComboBox cmbSiteCollection, ComboBox tempCmbWebNames, String defaultValue4Select)
        {
            if (cmbSiteCollection.SelectedItem == null)
            {
                return;
            }
            StrItemVO tmpSiteCollection = (StrItemVO)cmbSiteCollection.SelectedItem;
            string rootWebURL = tmpSiteCollection.id;

            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(tmpSiteCollection.id))
            {
                UtilHelper.ResetComboxControl(tempCmbWebNames, defaultValue4Select);
                return;
            }

            List<StrItemVO> lsStrItemVONames = iSpWebListManagement.GetWebNames(rootWebURL, true);

            tempCmbWebNames.Items.Clear();
            StrItemVO vStrItemVO = new StrItemVO(defaultValue4Select, defaultValue4Select);
            tempCmbWebNames.Items.Add(vStrItemVO);
            tempCmbWebNames.Items.AddRange(lsStrItemVONames.ToArray());

            if (tempCmbWebNames != null && tempCmbWebNames.Items.Count > 0)
            {
                // Setting SelectedIndex raises the web combo's change event, which cascades on to
                // the list combo of the same tab.
                tempCmbWebNames.SelectedIndex = 0;
                UtilHelper.AdjustComboBoxDropDownListWidth(tempCmbWebNames);
            }
        }


        /// <summary>
        /// Collects the list GUID of every checked binding row from its Tag;
        /// RefreshListView4EventBinding stores it as the last element of that string array. Rows
        /// without a Tag are skipped, and after an error the GUIDs gathered so far are still
        /// returned.
        /// </summary>
        private List<string> GetListGuid4UnregisterEventhandler()
        {
            List<string> lsListGUID4RegEvent = new List<string>();
            try
            {
                foreach (ListViewItem et in lsViewListOperationNames.CheckedItems)
                {
                    string[] temArrStrValue = null;
                    if (et.Tag != null)
                    {
                        temArrStrValue = (string[])et.Tag;
                        lsListGUID4RegEvent.Add((temArrStrValue[temArrStrValue.Length - 1]));
                    }

                }

            }
            catch (Exception ex)
            {
                if (!(ex.Message.Equals("")))
                {
                    MessageBox.Show(ex.Message);
                }
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
            }

            return lsListGUID4RegEvent;
        }


        /// <summary>
        /// Reads the bindings for the selected web and event types and rebuilds the table. A null
        /// list id queries the whole web when the list is on SELECTED_ALL. Each row shows its
        /// number, the web application and site collection names, and every element of the binding
        /// array except the last one. With the six designer columns, a four-element array fills Web
        /// Name, List Name and Event Types, and its fourth element stays only in the Tag.
        /// </summary>
        private void RefreshListView4EventBinding()
        {
            StrItemVO temStrItemVO4SiteCollection =
                (StrItemVO)cmbSiteCollections4EventBinding.SelectedItem;
            string rootWebURL = temStrItemVO4SiteCollection.id;
            StrItemVO temStrItemVO4WebName =
                (StrItemVO)cmbWebName4EventBinding.SelectedItem;
            StrItemVO temStrItemVOList = (StrItemVO)cmbListName4EventBinding.SelectedItem;

            List<string[]> lsBindingInfo = new List<String[]>();

            if (ConstantsBWConfiguration.SELECTED_ALL.Equals(temStrItemVOList.id))
            {
                lsBindingInfo = iSpWebListManagement.GetListOperationNames(rootWebURL,
                                                                        temStrItemVO4WebName.id,
                                                                        null, GetEventTypeList());
            }
            else
            {
                lsBindingInfo = iSpWebListManagement.GetListOperationNames(rootWebURL,
                                                                        temStrItemVO4WebName.id,
                                                                        temStrItemVOList.id, GetEventTypeList());
            }


            StrItemVO temStrItemVOWebApp = (StrItemVO)cmbWebApplications4EventBinding.SelectedItem;
            StrItemVO temStrItemVOSiteCollection = (StrItemVO)cmbSiteCollections4EventBinding.SelectedItem;

            lsViewListOperationNames.Items.Clear();
            int lenOfLsBindingInfo = lsBindingInfo.Count;
            if (lenOfLsBindingInfo > 0)
            {
                for (int itemIndex = 0; itemIndex < lenOfLsBindingInfo; itemIndex++)
                {
                    String[] tmpBindingStrArr = lsBindingInfo[itemIndex];
                    ListViewItem evHandlerItem = new ListViewItem((itemIndex + 1).ToString());
                    evHandlerItem.SubItems.Add(temStrItemVOWebApp.name);
                    evHandlerItem.SubItems.Add(temStrItemVOSiteCollection.name);

                    for (int i = 0; i < tmpBindingStrArr.Length - 1; i++)
                    {
                        evHandlerItem.SubItems.Add(tmpBindingStrArr[i]);
                    }
                    evHandlerItem.Tag = tmpBindingStrArr;
                    lsViewListOperationNames.Items.Add(evHandlerItem);
                }
            }

        }

        /// <summary>
        /// Validates in view mode and re-reads the bindings for the current selections.
        /// </summary>
        private void btnView4EventBinding_Click(object sender, EventArgs e)
        {
            if (!ValidateEventBinding(ConstantsBWConfiguration.OPERATION_TYPE_VIEW))
            {
                return;
            }
            RefreshListView4EventBinding();
        }


        /// <summary>
        /// Runs after any list, notification type or factory type change on the destination tab.
        /// With a real web it refreshes the table first. When list, notification and factory type
        /// are all specific, it looks up the stored destination: if one exists, add is disabled and
        /// modify and delete enabled; if none exists, the reverse. Any SELECTED_ALL choice enables
        /// all three buttons.
        /// </summary>
        private void ControlButtonStatusWhenListNotificationTypeSelected()
        {
            StrItemVO strItemVOList = (StrItemVO)cmbListName4JMSDes.SelectedItem;
            StrItemVO strItemVONoti = (StrItemVO)cmbNotificationType4JMSDes.SelectedItem;
            StrItemVO tmpItemVoSiteCollection = (StrItemVO)cmbSiteCollections4JMSDes.SelectedItem;
            StrItemVO strItemVOWeb = (StrItemVO)cmbWebnames4JMSDes.SelectedItem;
            StrItemVO strItemVOJMSConnFactType = (StrItemVO)cmbJMSConnectionFactoryType.SelectedItem;

            // During combo resets a selection can be null; the method then leaves the table and
            // buttons untouched.
            if (strItemVOList == null || strItemVONoti == null || tmpItemVoSiteCollection == null || strItemVOWeb == null)
            {
                return;
            }

            if (!ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(strItemVOWeb.id))
            {
                this.RefreshJMSDestinationListView(true);
            }

            if (!ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVOList.id)
                     && !ConstantsBWConfiguration.SELECTED_ALL.Equals(strItemVONoti.id)
                     && !ConstantsBWConfiguration.SELECTED_ALL.Equals((strItemVOJMSConnFactType.id)))
            {
                String destinationName
                           = emsServerConfigManagement.GetEMSDestinationNameByKey4List(tmpItemVoSiteCollection.id,
                                                                                       true, strItemVOWeb.id, strItemVOList.id,
                                                                                       strItemVONoti.id, strItemVOJMSConnFactType.id);

                if (destinationName != null && !"".Equals(destinationName.Trim()))
                {
                    btnAddJMSDestination.Enabled = false;
                    btnUpdateJMSDes.Enabled = true;
                    btnDeleteJMSDes.Enabled = true;
                }
                else
                {
                    btnAddJMSDestination.Enabled = true;
                    btnUpdateJMSDes.Enabled = false;
                    btnDeleteJMSDes.Enabled = false;
                }
            }
            else
            {
                EnableAllButton4JMSDes();
            }

            // Runs last, so the row count of the refreshed table has the final word on modify and
            // delete, while add keeps the value set above when rows exist.
            UpdateModifyAndDeleteButtonStatus4JMSDestination();
        }

        private void cmbListName4JMSDes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlButtonStatusWhenListNotificationTypeSelected();

        }

        private void cmbNotificationType4JMSDes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlButtonStatusWhenListNotificationTypeSelected();

        }

        private void cmbJMSConnectionFactoryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ControlButtonStatusWhenListNotificationTypeSelected();
        }

        /// <summary>
        /// Keeps at most one configuration row checked. For example, with row 1 checked, checking
        /// row 3 makes CheckedItems [row 1, row 3]; e.Item is element 1, so row 1 is unchecked and
        /// deselected. Unchecking it raises this event again with a count of 1, so no further
        /// change happens.
        /// </summary>
        private void lsViewNotificationEMSConfig_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            e.Item.Selected = true;
            if (lsViewNotificationEMSConfig.CheckedItems.Count == 2)
            {
                if (e.Item == lsViewNotificationEMSConfig.CheckedItems[0])
                {
                    ListViewItem t = lsViewNotificationEMSConfig.CheckedItems[1];
                    t.Checked = false;
                    t.Selected = false;
                }
                else
                {
                    ListViewItem t = lsViewNotificationEMSConfig.CheckedItems[0];
                    t.Checked = false;
                    t.Selected = false;
                }

                e.Item.Selected = true;

            }
        }

        /// <summary>
        /// Re-seeds both dependent tabs from one configuration row. It reloads the factory types,
        /// sets the web application and site collection combos of each tab from the row, and
        /// reloads the notification and event types. Setting those combos raises their change
        /// handlers, which reload the web name combos.
        /// </summary>
        private void ResetJMSDestinationAndEventHandlerConfigTab(EMSConfigurationInfoVO temObj)
        {
            this.LoadConnectionFactoryType();
            configureCommonService.LoadSelectedWebApplicationAndSiteCollection(cmbWebApplications4JMSDes, cmbSiteCollections4JMSDes, temObj);
            configureCommonService.LoadSelectedWebApplicationAndSiteCollection(cmbWebApplications4EventBinding, cmbSiteCollections4EventBinding, temObj);
            LoadNotificationTypeJMSDestination(cmbNotificationType4JMSDes);
            LoadEventType();
        }

        /// <summary>
        /// Fills the factory type combo with CONNECTION_FACTORY_TYPE entries, using the same string
        /// as id and name. The sorted combo then selects its first item in sorted order.
        /// </summary>
        private void LoadConnectionFactoryType()
        {
            cmbJMSConnectionFactoryType.Items.Clear();

            for (int i = 0; i < ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE.Length; i++)
            {
                StrItemVO temStrItem = new StrItemVO();

                temStrItem.id = ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[i];
                temStrItem.name = ConstantsBWConfiguration.CONNECTION_FACTORY_TYPE[i];

                cmbJMSConnectionFactoryType.Items.Add(temStrItem);
            }

            if (cmbJMSConnectionFactoryType != null && cmbJMSConnectionFactoryType.Items.Count > 0)
            {
                cmbJMSConnectionFactoryType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Initial all related tabs when the user selects the specific web site
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabCntrl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Any tab switch, including one back to the configuration tab, is cancelled unless a
            // configuration row is checked. After a delete or purge reloads the table, no row is
            // checked until the user picks one again.
            if (lsViewNotificationEMSConfig.CheckedItems != null && lsViewNotificationEMSConfig.CheckedItems.Count < 1)
            {
                string operationTypeTitle = e.TabPage.Text + " Page";
                MessageBox.Show("Please select an entry from the JMS Configuration page before navigating to the " + e.TabPage.Text + " page.",
                     operationTypeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
            // The ItemChecked handler keeps at most one row checked, so element 0 is the chosen
            // configuration.
            ListViewItem itemConfig = lsViewNotificationEMSConfig.CheckedItems[0];
            object tmpTag = itemConfig.Tag;
            if (tmpTag != null && tmpTag is EMSConfigurationInfoVO)
            {
                String siteCollectionName = ((EMSConfigurationInfoVO)tmpTag).SiteCollectionItemVO.id;
                // The combos are rebuilt only for a new site collection. Switching tabs again for
                // the same row keeps the user's current web, list and type selections.
                if (previousSelSiteCollectionName == null
                    || (previousSelSiteCollectionName != null && (!previousSelSiteCollectionName.Equals(siteCollectionName))))
                {
                    ResetJMSDestinationAndEventHandlerConfigTab((EMSConfigurationInfoVO)tmpTag);
                }
            }
            else
            {
                MessageBox.Show("The EMSConfigurationInfoVO is null and please have a try again. ", e.TabPage.Text + " tab page",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // The remembered site collection changes only when the target is one of the two
            // dependent tabs; the tab name is compared with the constants.
            if (e.TabPage.Name.Equals(ConstantsBWConfiguration.TAB_PAGE_JMS_DESTINATION)
                || e.TabPage.Name.Equals(ConstantsBWConfiguration.TAB_PAGE_EVENT_HANDLER))
            {
                previousSelSiteCollectionName = ((EMSConfigurationInfoVO)tmpTag).SiteCollectionItemVO.id;
            }
        }

        /// <summary>
        /// Shared by the list and event type handlers of the event handler tab: a missing or
        /// placeholder web leaves the table alone, otherwise the bindings are re-read.
        /// </summary>
        private void autoListEventhandlerInfoWhenEventTypeOrListChange()
        {
            object o = cmbWebName4EventBinding.SelectedItem;
            if (o == null)
            {
                return;
            }
            StrItemVO temStrItemVOWebName = (StrItemVO)o;
            if (ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(temStrItemVOWebName.id))
            {
                return;
            }
            lsViewListOperationNames.Items.Clear();
            RefreshListView4EventBinding();
        }

        /// <summary>
        /// Sets register and unregister from the bindings table. Rows enable unregister, and an
        /// empty table enables register and disables unregister. With exactly one row, a specific
        /// web and a specific list, register is disabled when that row's event text already holds
        /// the selected type. With the "all" type selected, register is disabled only when the text
        /// holds both EVENT_TYPE_ARRAY[1] and EVENT_TYPE_ARRAY[2].
        /// </summary>
        private void UpdateUnregisterButtonStatus()
        {
            if (lsViewListOperationNames == null)
            {
                return;
            }

            if (btnUnRegisterEventType == null || btnRegisterEventType == null)
            {
                return;
            }

            if (lsViewListOperationNames.Items.Count > 0)
            {
                btnUnRegisterEventType.Enabled = true;
            }
            else
            {
                btnRegisterEventType.Enabled = true;
                btnUnRegisterEventType.Enabled = false;
            }

            StrItemVO temStrItemVOWebName = (StrItemVO)cmbWebName4EventBinding.SelectedItem;
            StrItemVO temStrItemVOList = (StrItemVO)cmbListName4EventBinding.SelectedItem;
            StrItemVO temStrItemVOEveType = (StrItemVO)cmbEventType.SelectedItem;

            if (temStrItemVOWebName == null || temStrItemVOList == null || temStrItemVOEveType == null)
            {
                return;
            }

            if (lsViewListOperationNames.Items.Count == 1)
            {

                String webGuid = temStrItemVOWebName.id;
                String listGuid = temStrItemVOList.id;

                if (!(ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(webGuid)) && !(ConstantsBWConfiguration.SELECTED_ALL.Equals(listGuid)))
                {
                    ListViewItem tmpListViewItem = lsViewListOperationNames.Items[0];
                    object tmpTag = tmpListViewItem.Tag;
                    if (tmpTag is string[])
                    {
                        string[] tmpBindingStrArr = (string[])tmpTag;
                        // The event type text is the second-to-last element of the binding array,
                        // because the last one is the list GUID. The checks are substring searches
                        // with IndexOf, not exact matches.
                        string eventHandler = tmpBindingStrArr[tmpBindingStrArr.Length - 2];

                        if (ConstantsBWConfiguration.SELECTED_ALL.Equals(temStrItemVOEveType.id))
                        {
                            if ((eventHandler.IndexOf(ConstantsBWConfiguration.EVENT_TYPE_ARRAY[1]) >= 0)
                                && (eventHandler.IndexOf(ConstantsBWConfiguration.EVENT_TYPE_ARRAY[2]) >= 0))
                            {

                                btnRegisterEventType.Enabled = false;

                            }
                            else
                            {
                                btnRegisterEventType.Enabled = true;
                            }
                        }
                        else
                        {
                            if (eventHandler.IndexOf(temStrItemVOEveType.id) >= 0)
                            {
                                btnRegisterEventType.Enabled = false;

                            }
                            else
                            {
                                btnRegisterEventType.Enabled = true;
                            }
                        }
                    }
                }

                // With all lists selected, the single row says nothing about the other lists, so
                // register stays available.
                if (ConstantsBWConfiguration.SELECTED_ALL.Equals(listGuid))
                {
                    btnRegisterEventType.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Unregisters the selected event types from the lists of the checked binding rows after a
        /// Yes/No confirmation; the list GUIDs come from the rows' Tags and not from the list
        /// combo. After the button update, register is enabled again when all lists are selected.
        /// </summary>
        private void btnUnRegisterEventType_Click(object sender, EventArgs e)
        {
            LogManagement.WriteLine("Unregistering Event Handler Begin:",
              LogLevel.DEBUG, "JMS Management Tool");

            if (!ValidateEventBinding(ConstantsBWConfiguration.OPERATION_TYPE_DELETE))
            {
                return;
            }

            DialogResult rst = MessageBox.Show("Would you like to unregister the selected event types?", "Unregister Event Handler", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (rst.Equals(DialogResult.Cancel) || rst.Equals(DialogResult.No))
            {
                return;
            }

            try
            {

                HandlewithEventTypeRegister(ConstantsBWConfiguration.UNREGISTER_EVENT_TYPE, this.GetListGuid4UnregisterEventhandler(), GetEventTypeList());
                UpdateUnregisterButtonStatus();
                StrItemVO tmpStrItemVOList = (StrItemVO)cmbListName4EventBinding.SelectedItem;
                if (ConstantsBWConfiguration.SELECTED_ALL.Equals(tmpStrItemVOList.id))
                {
                    btnRegisterEventType.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                if (!(ex.Message.Equals("")))
                {
                    MessageBox.Show(ex.Message);
                }
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                return;
            }

            LogManagement.WriteLine("UnRegistering Event Handler End.",
        LogLevel.DEBUG, "JMS Management Tool");
        }

        /// <summary>
        /// A new list choice re-reads the bindings and recalculates both buttons; the event type
        /// handler below does the same.
        /// </summary>
        private void cmbListName4EventBinding_SelectedIndexChanged(object sender, EventArgs e)
        {
            autoListEventhandlerInfoWhenEventTypeOrListChange();
            UpdateUnregisterButtonStatus();
        }

        private void cmbEventType_SelectedIndexChanged(object sender, EventArgs e)
        {
            autoListEventhandlerInfoWhenEventTypeOrListChange();
            UpdateUnregisterButtonStatus();
        }
    }
}
