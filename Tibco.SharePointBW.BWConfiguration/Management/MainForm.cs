/*
 * Lists the JMS server settings stored for each site collection in the local SharePoint farm's web
 * applications. The constructor creates the two management services and loads the farm's web
 * applications once. When the form loads, ListEMSConfigInformation walks every web application and
 * its site collections, looks up a configuration by each site's id and wraps each one found in an
 * EMSConfigurationInfoVO. AddRowData2List then turns those records into list view rows. Errors
 * while listing are written to the log, not shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using Microsoft.SharePoint;
using System.Runtime.Remoting;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.BWConfiguration;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds the controls first, so the list view exists before anything fills it, then
        /// creates the services that later listing calls depend on.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            iSpWebListManagement = new SharePointWebListManagement();
            emsServerConfigManagement = new EMSServerConfigManagement();
            try
            {
                // This result is the only source ListEMSConfigInformation reads, so the list
                // reflects the farm as it was when the form was built.
                lsWebApplicationsVO = iSpWebListManagement.GetAllWebApplications4LocalFarm();
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                MessageBox.Show(ex.Message, "System Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                this.Dispose();
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void btnAddJMSConfig_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Appends one row per record that has a configuration, after any rows already in the view.
        /// Records whose EmsConfig is null are skipped without using up an index number, so the
        /// numbers stay consecutive. An exception while building rows is logged, and rows added
        /// before it stay in the view.
        /// </summary>
        void AddRowData2List(List<EMSConfigurationInfoVO> lsEMSConfigInfoVO)
        {
            // An empty result clears the view and tells the user nothing is configured.
            if (lsEMSConfigInfoVO == null || (lsEMSConfigInfoVO != null && lsEMSConfigInfoVO.Count == 0))
            {
                this.lsViewNotificationEMSConfig.Items.Clear();
                MessageBox.Show("There is no JMS Server Configuration information associated with the selected Web Application and the Site Collection"
                    , "View JMS Server Configuration Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Existing rows offset the numbering: with 2 rows already shown, the first new row is
            // numbered 0 + 2 + 1 = 3.
            int iRowCount = lsViewNotificationEMSConfig.Items.Count;
            try
            {
                ListViewItem ListViewItem;
                int iRowIndex = 0;
                foreach (EMSConfigurationInfoVO emsConfInfoVO in lsEMSConfigInfoVO)
                {
                    EMSConfig emsConfig = emsConfInfoVO.EmsConfig;
                    if (emsConfig == null)
                        continue;
                    ListViewItem = new ListViewItem((iRowIndex++ + iRowCount + 1).ToString());
                    // The whole record stays with the row, so code working on a selected row can
                    // read it back from Tag.
                    ListViewItem.Tag = emsConfInfoVO;
                    ListViewItem.SubItems.Add(emsConfInfoVO.WebApplicationName);
                    ListViewItem.SubItems.Add(emsConfInfoVO.SiteCollectionItemVO.name);
                    ListViewItem.SubItems.Add(emsConfig.ProviderURL);
                    ListViewItem.SubItems.Add(emsConfig.EMSUserName);
                    // Passwords are never displayed: any non-empty value shows as six asterisks,
                    // and an empty or null one shows blank.
                    ListViewItem.SubItems.Add(String.IsNullOrEmpty(emsConfig.EMSPassword) ? "" : "******");
                    if (emsConfig.UsedJNDI == true)
                        ListViewItem.SubItems.Add("Y");
                    else
                        ListViewItem.SubItems.Add("N");
                    ListViewItem.SubItems.Add(emsConfig.JNDIContextURL);
                    ListViewItem.SubItems.Add(emsConfig.JNDITopicConnectionFactory);
                    ListViewItem.SubItems.Add(emsConfig.JNDIContextFactory);
                    ListViewItem.SubItems.Add(emsConfig.JNDIUsername);
                    ListViewItem.SubItems.Add(String.IsNullOrEmpty(emsConfig.JNDIPassword) ? "" : "******");
                    ListViewItem.SubItems.Add(emsConfig.ClientID);
                    lsViewNotificationEMSConfig.Items.Add(ListViewItem);
                }
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        /// <summary>
        /// Rebuilds the view from scratch by querying one configuration per site collection id.
        /// Site collections without a stored configuration are left out.
        /// </summary>
        public void ListEMSConfigInformation()
        {
            try
            {
                // Clearing first leaves the row count at 0 in AddRowData2List, so numbering
                // restarts at 1 on every refresh.
                this.lsViewNotificationEMSConfig.Items.Clear();
                List<EMSConfigurationInfoVO> lsEMSConfigInfoVO = new List<EMSConfigurationInfoVO>();
                if (lsWebApplicationsVO != null && lsWebApplicationsVO.Count > 0)
                {
                    foreach (WebApplicationsVO tmpWebApplicationVO in lsWebApplicationsVO)
                    {
                        List<StrItemVO> lstTmpStrItemVOs = null;
                        lstTmpStrItemVOs = tmpWebApplicationVO.WebSites;
                        if (lstTmpStrItemVOs != null && lstTmpStrItemVOs.Count > 0)
                        {
                            foreach (StrItemVO strItemVO in lstTmpStrItemVOs)
                            {
                                EMSConfig emsConfig = emsServerConfigManagement.GetEMSServerConfigInfoByKey4RootWeb(strItemVO.id);
                                if (emsConfig == null)
                                    continue;
                                EMSConfigurationInfoVO emsConfigurationInfoVO = new EMSConfigurationInfoVO();
                                emsConfigurationInfoVO.WebApplicationName = tmpWebApplicationVO.WebApplicationName;
                                emsConfigurationInfoVO.SiteCollectionItemVO = strItemVO;
                                emsConfigurationInfoVO.EmsConfig = emsConfig;
                                lsEMSConfigInfoVO.Add(emsConfigurationInfoVO);
                            }
                        }
                    }
                }
                // An empty list is still passed on, so the user gets the no-configuration message.
                AddRowData2List(lsEMSConfigInfoVO);
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
            }
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks this form until the opened form closes.
            IndexForm indexForm = new IndexForm();
            indexForm.ShowDialog();
        }

        /// <summary>
        /// Fills the list once the form is shown; if loading web applications failed in the
        /// constructor, the field is null and the empty-list message appears.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            ListEMSConfigInformation();
        }

        private void btnModifyJMSConfig_Click(object sender, EventArgs e)
        {

        }

        private void btnDeleteJMSConfig_Click(object sender, EventArgs e)
        {

        }
    }
}
