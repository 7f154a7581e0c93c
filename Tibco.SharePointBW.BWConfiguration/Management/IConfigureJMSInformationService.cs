using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Both connection tests return a string rather than a bool, so callers have to read the text
    /// to judge the result. The two existence checks are keyed differently, by site collection URL
    /// and by web application GUID string.
    /// </summary>
    public interface IConfigureJMSInformationService
    {
        /// <summary>
        /// Check if the EMS server info exist for the SiteCollection
        /// </summary>
        /// <param name="siteCollectionURL"></param>
        /// <returns></returns>
        bool IsExistedEMSServerConfigInfoByKey4RootWeb(string siteCollectionURL);

        
        /// <summary>
        /// Check if the EMS server info exist for all websites in one web application
        /// </summary>
        /// <param name="webApplicationGUID"></param>
        bool IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(string webApplicationGUID);

        /// <summary>
        /// Test JMS Connection for EMS server with non-JNDI
        /// </summary>
        /// <param name="emsConfig"></param>
        /// <returns></returns>
        string TestJMSConnection4NonJNDI(EMSConfig emsConfig);

        /// <summary>
        /// Test JMS Connection for EMS server with JNDI
        /// </summary>
        /// <param name="emsConfig"></param>
        /// <returns></returns>
        string TestJMSConnection4JNDI(EMSConfig emsConfig);
    }
}
