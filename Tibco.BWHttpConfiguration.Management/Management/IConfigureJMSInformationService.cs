/*
 * Contract for checking whether EMS or HTTP settings already exist for a site collection URL or
 * for a web application GUID. It also tests an EMSConfig connection with or without JNDI,
 * returning the outcome as a string.
 */
using Tibco.SharePointBW.WCF.Custom.EMS;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public interface IConfigureJMSInformationService
    {
        bool IsExistedEMSServerConfigInfoByKey4RootWeb(string siteCollectionURL);
        
        bool IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(string webApplicationGUID);
        bool IsExistedHttpServerConfigInfoByKey4AllWebsInOneWebApplication(string webApplicationGUID);

        string TestJMSConnection4NonJNDI(EMSConfig emsConfig);

        string TestJMSConnection4JNDI(EMSConfig emsConfig);
    }
}
