/*
 * Carries one EMS configuration choice: a web application's name and GUID, the selected site
 * collection item and its EMSConfig. The interface method that restores the selected web
 * application and site collection after postback takes this object. The properties store values
 * without validation.
 */
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// VO clas to contain all infomation required for EMS configuration
    /// </summary>
    public class EMSConfigurationInfoVO
    {
        private string webApplicationName;
        private string webApplicationGUID;
        /// <summary>
        /// StrItemVO equality compares only its id, so an item with the same id but a different
        /// display name counts as the same site collection.
        /// </summary>
        private StrItemVO siteCollectionItemVO;
        private EMSConfig emsConfig;

        public string WebApplicationName { get { return webApplicationName; } set { webApplicationName = value; } }
        public string WebApplicationGUID { get { return webApplicationGUID; } set { webApplicationGUID = value; } }
        public StrItemVO SiteCollectionItemVO { get { return siteCollectionItemVO; } set { siteCollectionItemVO = value; } }
        public EMSConfig EmsConfig { get { return emsConfig; } set { emsConfig = value; } }
    }
}
