using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Add or modify the JMS (EMS server) configuration of a site collection
    /// </summary>
    public partial class MaintainEMSConfigurationForm : Form
    {
        private IndexForm indexForm;
        private List<WebApplicationsVO> lsWebApplicationsVO;
        private bool isModifyOperation;

        private IConfigureCommonService configureCommonService = new ConfigureCommonService();
        private IConfigureJMSInformationService configureJMSInformationService = new ConfigureJMSInformationService();
        private IEMSServerConfigManagement emsServerConfigManagement = new EMSServerConfigManagement();
        private ISharePointWebListManagement iSpWebListManagement = new SharePointWebListManagement();

        /// <summary>
        /// Add a JMS configuration for one of the site collections of the web applications
        /// </summary>
        public MaintainEMSConfigurationForm(IndexForm indexForm, List<WebApplicationsVO> lsWebApplicationsVO)
        {
            InitializeComponent();
            this.indexForm = indexForm;
            this.lsWebApplicationsVO = lsWebApplicationsVO;
            LoadJNDIContextFactory();
            configureCommonService.LoadWebApplicationCombox(cmbWebApplication, lsWebApplicationsVO);
            configureCommonService.PopSiteCollectionByWebApplication(cmbWebApplication, cmbSiteCollection, ConstantsBWConfiguration.NOT_SELECTED_NAME, lsWebApplicationsVO);
            // A new configuration gets a fresh client ID. Modify keeps the saved one.
            txtClientID.Text = Guid.NewGuid().ToString();
            EnableControls();
        }

        /// <summary>
        /// Modify the JMS configuration of the site collection that emsConfigInfoVO holds
        /// </summary>
        public MaintainEMSConfigurationForm(IndexForm indexForm, EMSConfigurationInfoVO emsConfigInfoVO, bool isMdOper)
        {
            InitializeComponent();
            this.indexForm = indexForm;
            this.isModifyOperation = isMdOper;
            // The factory items must be loaded before the saved factory is selected further down.
            LoadJNDIContextFactory();
            configureCommonService.LoadSelectedWebApplicationAndSiteCollection(cmbWebApplication, cmbSiteCollection, emsConfigInfoVO);

            EMSConfig emsConfig = emsConfigInfoVO.EmsConfig;
            txtClientID.Text = emsConfig.ClientID;
            chkIsPersistent.Checked = emsConfig.IsPersistent;
            txtProviderURL.Text = emsConfig.ProviderURL;
            txtEMSUserName.Text = emsConfig.EMSUserName;
            txtEMSPassword.Text = emsConfig.EMSPassword;
            chkUsedJNDI.Checked = emsConfig.UsedJNDI;
            // When no factory was saved, the first entry chosen by LoadJNDIContextFactory stays
            // selected.
            if (!String.IsNullOrEmpty(emsConfig.JNDIContextFactory))
            {
                cmbJNDIContextFactory.SelectedItem = emsConfig.JNDIContextFactory;
            }
            txtJNDIContextURL.Text = emsConfig.JNDIContextURL;
            txtJNDITopicConnectionFactory.Text = emsConfig.JNDITopicConnectionFactory;
            txtJNDIQueueConnectionFactory.Text = emsConfig.JNDIQueueConnectionFactory;
            txtJNDIUsername.Text = emsConfig.JNDIUsername;
            txtJNDIPassword.Text = emsConfig.JNDIPassword;
            chkUsedSSL.Checked = emsConfig.UsedSSL;
            // An empty stored path string adds no items, so the list never gains a blank entry.
            if (!String.IsNullOrEmpty(emsConfig.SSLCertsPath))
            {
                lstSSLCertsPath.Items.AddRange(emsConfig.SSLCertsPath.Split(';'));
            }
            txtSSLIdentity.Text = emsConfig.SSLIdentity;
            txtSSLPassword.Text = emsConfig.SSLPassword;
            chkIsVerifyTagetHostName.Checked = emsConfig.IsVerifyTagetHostName;
            txtSSLTargetHostname.Text = emsConfig.SSLTargetHostname;
            // Runs after all check boxes are set, so the enabled state matches the loaded values.
            EnableControls();
        }

        private void LoadJNDIContextFactory()
        {
            cmbJNDIContextFactory.Items.AddRange(ConstantsBWConfiguration.JNDI_CONTEXT_FACTORY_ARRAY);
            // The constant array must hold at least one entry, or setting index 0 throws
            // ArgumentOutOfRangeException.
            cmbJNDIContextFactory.SelectedIndex = 0;
        }

        private void EnableControls()
        {
            bool usedJNDI = chkUsedJNDI.Checked;
            txtProviderURL.Enabled = !usedJNDI;
            cmbJNDIContextFactory.Enabled = usedJNDI;
            txtJNDIContextURL.Enabled = usedJNDI;
            txtJNDITopicConnectionFactory.Enabled = usedJNDI;
            txtJNDIQueueConnectionFactory.Enabled = usedJNDI;
            txtJNDIUsername.Enabled = usedJNDI;
            txtJNDIPassword.Enabled = usedJNDI;

            bool usedSSL = chkUsedSSL.Checked;
            lstSSLCertsPath.Enabled = usedSSL;
            btnAddCertificate.Enabled = usedSSL;
            btnRemoveCertificate.Enabled = usedSSL;
            txtSSLIdentity.Enabled = usedSSL;
            txtSSLPassword.Enabled = usedSSL;
            chkIsVerifyTagetHostName.Enabled = usedSSL;
            // The target host name is editable only when SSL is used and host name verification is
            // checked.
            txtSSLTargetHostname.Enabled = usedSSL && chkIsVerifyTagetHostName.Checked;
        }

        private void cmbWebApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In modify mode the site collection is fixed and lsWebApplicationsVO is never
            // assigned, so the site list is only repopulated when adding.
            if (!isModifyOperation && lsWebApplicationsVO != null)
            {
                configureCommonService.PopSiteCollectionByWebApplication(cmbWebApplication, cmbSiteCollection, ConstantsBWConfiguration.NOT_SELECTED_NAME, lsWebApplicationsVO);
            }
        }

        private void chkUsedJNDI_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void chkUsedSSL_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void btnAddCertificate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Trusted Certificates Files";
                openFileDialog.Multiselect = true;
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string fileName in openFileDialog.FileNames)
                    {
                        // A path already in the list is not added twice.
                        if (!lstSSLCertsPath.Items.Contains(fileName))
                        {
                            lstSSLCertsPath.Items.Add(fileName);
                        }
                    }
                }
            }
        }

        private void btnRemoveCertificate_Click(object sender, EventArgs e)
        {
            if (lstSSLCertsPath.SelectedItems.Count < 1)
            {
                MessageBox.Show(MessageConstant.JCW_REMOVE_CERTIFICATION_ERR_BODY, MessageConstant.JCW_REMOVE_CERTIFICATION_ERR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show(MessageConstant.JCW_REMOVE_CERTIFICATION_CONFIRM_BODY, MessageConstant.JCW_REMOVE_CERTIFICATION_CONFIRM_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Remove from the last selected index down so each removal leaves the earlier
                // indices valid. With items 1 and 3 selected, removing 1 first would shift the old
                // item 3 to index 2.
                for (int i = lstSSLCertsPath.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    lstSSLCertsPath.Items.RemoveAt(lstSSLCertsPath.SelectedIndices[i]);
                }
            }
        }

        /// <summary>
        /// The EMS configuration as the form holds it
        /// </summary>
        private EMSConfig GetEMSConfig()
        {
            EMSConfig emsConfig = new EMSConfig();
            emsConfig.ClientID = txtClientID.Text.Trim();
            emsConfig.IsPersistent = chkIsPersistent.Checked;
            emsConfig.ProviderURL = txtProviderURL.Text.Trim();
            emsConfig.EMSUserName = txtEMSUserName.Text.Trim();
            // Passwords are not trimmed, so leading or trailing spaces stay part of them.
            emsConfig.EMSPassword = txtEMSPassword.Text;
            emsConfig.UsedJNDI = chkUsedJNDI.Checked;
            emsConfig.JNDIContextFactory = (string)cmbJNDIContextFactory.SelectedItem;
            emsConfig.JNDIContextURL = txtJNDIContextURL.Text.Trim();
            emsConfig.JNDITopicConnectionFactory = txtJNDITopicConnectionFactory.Text.Trim();
            emsConfig.JNDIQueueConnectionFactory = txtJNDIQueueConnectionFactory.Text.Trim();
            emsConfig.JNDIUsername = txtJNDIUsername.Text.Trim();
            emsConfig.JNDIPassword = txtJNDIPassword.Text;
            emsConfig.UsedSSL = chkUsedSSL.Checked;
            string[] certificates = new string[lstSSLCertsPath.Items.Count];
            lstSSLCertsPath.Items.CopyTo(certificates, 0);
            // Certificate paths are stored as one ';'-joined string and split on ';' again when
            // the form is opened to modify. For example, ["a.pem", "b.pem"] becomes "a.pem;b.pem",
            // and an empty list becomes "".
            emsConfig.SSLCertsPath = String.Join(";", certificates);
            emsConfig.SSLIdentity = txtSSLIdentity.Text.Trim();
            emsConfig.SSLPassword = txtSSLPassword.Text;
            emsConfig.IsVerifyTagetHostName = chkIsVerifyTagetHostName.Checked;
            emsConfig.SSLTargetHostname = txtSSLTargetHostname.Text.Trim();
            return emsConfig;
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            EMSConfig emsConfig = GetEMSConfig();
            // The test services return "true" on success and otherwise a message, which is shown
            // to the user as the error.
            string result = emsConfig.UsedJNDI ? configureJMSInformationService.TestJMSConnection4JNDI(emsConfig)
                                               : configureJMSInformationService.TestJMSConnection4NonJNDI(emsConfig);
            if ("true".Equals(result))
            {
                MessageBox.Show("Connected to the JMS server successfully.", "Test JMS Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(result, "Test JMS Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string errorTitle = isModifyOperation ? MessageConstant.JCW_MOD_JMS_CONFIG_ERR_TITLE : MessageConstant.JCW_ADD_JMS_CONFIG_ERR_TITLE;
            StrItemVO webApplication = (StrItemVO)cmbWebApplication.SelectedItem;
            StrItemVO siteCollection = (StrItemVO)cmbSiteCollection.SelectedItem;
            // The NOT_SELECTED_NAME placeholder entry counts as no selection.
            if (webApplication == null || siteCollection == null
                || ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(webApplication.id)
                || ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(siteCollection.id))
            {
                MessageBox.Show(MessageConstant.JCW_SEL_WEBAPP_INFO, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The duplicate check runs only when adding. Modifying saves through the same call
                // and replaces the existing configuration.
                if (!isModifyOperation && configureJMSInformationService.IsExistedEMSServerConfigInfoByKey4RootWeb(siteCollection.id))
                {
                    MessageBox.Show("The JMS configuration of this Site Collection already exists.", errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                emsServerConfigManagement.AddEMSServerConfigInfo4RootWeb(siteCollection.id, GetEMSConfig());
                // The index form list is refreshed before this dialog closes, so it shows the
                // saved configuration.
                indexForm.ListEMSConfigInformation(iSpWebListManagement.GetAllWebApplications4LocalFarm());
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Both the message and the stack trace are logged. Only the message is shown to
                // the user.
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                MessageBox.Show(ex.Message, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
