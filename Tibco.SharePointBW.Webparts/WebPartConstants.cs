using System;

namespace Tibco.SharePointBW.Webparts
{
    /// <summary>
    /// Every member is static, so instances carry no state.
    /// </summary>
    public class WebPartConstants
    {
        public WebPartConstants()
        {
        }

        //The Refresh Data WebPart button ID
        public static string BtnRefreshDataID = "Tibco.SharePoint.FreshDataBtn";

        //The Refresh Data head key words
        public static string RefreshDataHeadKeyWords = "Tibco.SharePoint.FreshData.Command";

        //EMS message header and body part split String for Refresh Data
        public static string SPRefreshDataEMSMessageSplitStr = "@@TIBCO##";

        //The Refresh Data WebPart Label ID
        public static string LblErrorMessageID = "Tibco.SharePoint.ErrorMessage";


        public static string EventTypeName = "Refresh Data";

        /// <summary>
        /// Returning the confirm result lets the Cancel choice stop the button's postback, so list
        /// item data is only deleted after the user agrees.
        /// </summary>
        public static string RefreshDataOnClientClickConfirm = "return confirm('This action will delete all of the current list item data, do you want to continue?');";

        public static string RefreshDataButtonToolTips = "You don't have the permission to refresh data for the current list!";

    }
}
