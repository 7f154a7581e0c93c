/*
 * Pairs one site collection picker item and a GUID string with the EMSConfig restored from that
 * site's root web. Each property only reads or writes its backing field.
 */
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.EMS;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class WebSiteWithEMSConfigVO
    {
        private StrItemVO strItemVOSiteCollection;

        public StrItemVO StrItemVOSiteCollection
        {
            get { return strItemVOSiteCollection; }
            set { this.strItemVOSiteCollection = value; }
        }
        /// <summary>
        /// GetAllWebApplications4LocalFarm fills this with the root web's ID, not the SPSite ID.
        /// </summary>
        private string siteCollectionGUID;

        public string SiteCollectionGUID
        {
            get { return siteCollectionGUID; }
            set { this.siteCollectionGUID = value; }
        }
        private EMSConfig emsConfig;

        public EMSConfig EmsConfig
        {
            get { return emsConfig; }
            set { emsConfig = value; }
        }
    }
}
