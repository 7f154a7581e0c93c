using System;
using System.Windows.Forms;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Add or modify the JMS destination name of a list (or of every list of a web)
    /// </summary>
    public partial class MaintainEMSDestinationNameForm : Form
    {
        private IndexForm indexForm;
        private JMSDestinationVO jmsDestinationVO;
        private string operationType;

        private IEMSServerConfigManagement emsServerConfigManagement = new EMSServerConfigManagement();

        public MaintainEMSDestinationNameForm(IndexForm indexForm, JMSDestinationVO jmsDestinationVO, string operationType)
        {
            InitializeComponent();
            this.indexForm = indexForm;
            this.jmsDestinationVO = jmsDestinationVO;
            this.operationType = operationType;

            lblWebApplicationValue.Text = jmsDestinationVO.WebApplicationName;
            lblSiteCollectionValue.Text = jmsDestinationVO.RootWebName;
            lblWebNameValue.Text = jmsDestinationVO.WebName;
            lblListNameValue.Text = jmsDestinationVO.ListName;
            lblNotificationTypeValue.Text = jmsDestinationVO.NotificationTypeName;
            lblConnectionFactoryTypeValue.Text = jmsDestinationVO.ConnectionFactoryType;
            if (ConstantsBWConfiguration.OPERATION_TYPE_UPDATE.Equals(operationType))
            {
                txtDestinationName.Text = jmsDestinationVO.DestinationName;
                Text = "Modify JMS Destination Name";
            }
            else
            {
                Text = "Add JMS Destination Name";
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string destinationName = txtDestinationName.Text.Trim();
            if (destinationName.Length == 0)
            {
                MessageBox.Show(MessageConstant.JDC_DESTINATION_NAME_VALIDATION_INFO, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // "Select All" in the list box: the destination goes to every list of the web
                string listTag = ConstantsBWConfiguration.SELECTED_ALL.Equals(jmsDestinationVO.ListGUID) ? null : jmsDestinationVO.ListGUID;
                emsServerConfigManagement.AddEMSDestinationName4List(jmsDestinationVO.RootWeb, true, jmsDestinationVO.WebGUID, listTag,
                    jmsDestinationVO.NotificationTypeID, destinationName, jmsDestinationVO.ConnectionFactoryType);
                indexForm.RefreshJMSDestinationListView(false);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "JMS Management Tool");
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
