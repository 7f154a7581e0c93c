/*
 * Pairs one site collection item with a GUID string and its EMSConfig. WebApplicationsVO holds a
 * list of these per web application.
 */
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// VO class to contain the webisite including the EMS info
    /// </summary>
    public class WebSiteWithEMSConfigVO
    {
        private StrItemVO strItemVOSiteCollection;
        /// <summary>
        /// This is kept separately from the item's id, and nothing here requires the two to match.
        /// </summary>
        private string siteCollectionGUID;
        private EMSConfig emsConfig;

        public StrItemVO StrItemVOSiteCollection { get { return strItemVOSiteCollection; } set { strItemVOSiteCollection = value; } }
        public string SiteCollectionGUID { get { return siteCollectionGUID; } set { siteCollectionGUID = value; } }

        public EMSConfig EmsConfig { get { return emsConfig; } set { emsConfig = value; } }
    }
}
