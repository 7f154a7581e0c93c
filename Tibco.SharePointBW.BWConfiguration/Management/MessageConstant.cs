/*
 * Holds the title and body texts for the error, information and confirmation messages on the
 * configuration screens, grouped into JMS server configuration and JMS destination. The fields are
 * public static and writable, so a change at runtime affects every message shown after it.
 */
namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class MessageConstant
    {
        #region JMS Configuration

        /// <summary>
        /// Error caption 
        /// </summary>
        public static string JCW_ADD_JMS_CONFIG_ERR_TITLE = "Add JMS Server Configuration Error";
        public static string JCW_MOD_JMS_CONFIG_ERR_TITLE = "Modify JMS Server Configuration Error";
        public static string JCW_VIEW_JMS_CONFIG_ERR_TITLE = "View JMS Server Configuration Error";
        public static string JCW_DEL_JMS_ERR_CONFIG_ERR_TITLE = "Delete JMS Server Configuration Error";
        /// <summary>
        /// Error Body
        /// </summary>
        public static string JCW_SEL_WEBAPP_INFO = "Please select a Web Application name from the SharePoint Web Applications drop-down list.";
        /// <summary>
        /// These texts pair up. The ERR_TITLE/ERR_BODY pair reports that nothing was selected for
        /// removal, and the CONFIRM_TITLE/CONFIRM_BODY pair asks before the selected files are
        /// removed.
        /// </summary>
        public static string JCW_REMOVE_CERTIFICATION_ERR_TITLE = "Remove Trusted Certificates Files Error";
        public static string JCW_REMOVE_CERTIFICATION_ERR_BODY = "Please select at least one item from the ListBox to remove Trusted Certificates Files.";
        public static string JCW_REMOVE_CERTIFICATION_CONFIRM_TITLE = "Remove Trusted Certificates Files Confirmation";
        public static string JCW_REMOVE_CERTIFICATION_CONFIRM_BODY = "Would you like to remove the selected Trusted Certificates Files?";

        #endregion

        #region JMS Destination

        /// <summary>
        /// The shown text covers only the empty-name case of destination validation.
        /// </summary>
        public static string JDC_DESTINATION_NAME_VALIDATION_INFO = "The Destination Name can't be empty.";

        #endregion

    }
}
