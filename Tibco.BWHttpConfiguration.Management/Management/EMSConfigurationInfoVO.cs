/*
 * Mutable holder linking one web application, given by display name and GUID string, and a chosen
 * site collection picker item to an EMSConfig. Each property only reads or writes its backing
 * field, with no checks or defaults.
 */
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.EMS;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class EMSConfigurationInfoVO
    {
        private string webApplicationName;
        public string WebApplicationName
        {
            get { return webApplicationName; }
            set { this.webApplicationName = value; }
        }

        private string webApplicationGUID;
        public string WebApplicationGUID
        {
            get { return webApplicationGUID; }
            set { this.webApplicationGUID = value; }
        }

        /// <summary>
        /// Site collection as an id/name pair. GetAllWebApplications4LocalFarm builds such items
        /// with the root web URL as id.
        /// </summary>
        private StrItemVO siteCollectionItemVO;
        public StrItemVO SiteCollectionItemVO
        {
            get { return siteCollectionItemVO; }
            set { this.siteCollectionItemVO = value; }
        }

        private EMSConfig emsConfig;

        public EMSConfig EmsConfig
        {
            get { return emsConfig; }
            set { emsConfig = value; }
        }
    }
}
