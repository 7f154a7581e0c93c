/*
 * Fixed names for the calling components. They fit the appName argument of
 * LogManagement.WriteLine, which prints it after the level in each line.
 */
namespace Tibco.SharePointBW.Common
{
    public class TibcoAppName
    {
        public const string JMS_MANAGEMENT_TOOL = "JMS Management Tool";
        public const string WCF = "TIBCO Custom WCF";
        public const string EVENT_HANDLER = "Event Handler for notification";
        public const string EXCHANGE_DATA_WEBPART = "Exchange data webpart";
        public const string REFRESH_DATA_WEBPART = "RefreshData WebPart";
        public const string Common_Function = "TIBCO Common DLL";
        public const string PURGE_DATA_POWERSHELL = "TIBCO Purge Data PowerShell";
    }
}
