using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.HTTP;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class WebSiteWithHttpConfigVO
    {
        private StrItemVO strItemVOSiteCollection;

        public StrItemVO StrItemVOSiteCollection
        {
            get { return strItemVOSiteCollection; }
            set { this.strItemVOSiteCollection = value; }
        }
        private string siteCollectionGUID;

        public string SiteCollectionGUID
        {
            get { return siteCollectionGUID; }
            set { this.siteCollectionGUID = value; }
        }
        private HttpConfig emsConfig;

        public HttpConfig EmsConfig
        {
            get { return emsConfig; }
            set { emsConfig = value; }
        }
    }
}
