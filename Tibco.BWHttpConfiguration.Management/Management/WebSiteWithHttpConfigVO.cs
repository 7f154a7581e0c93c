/*
 * HTTP counterpart of WebSiteWithEMSConfigVO: links a site collection picker item and a GUID
 * string to an HttpConfig. Lists of these go in WebApplicationsVO.WebSiteWithHttpConfigs, and the
 * properties do no checks.
 */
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
        private HttpConfig httpConfig;

        public HttpConfig HttpConfig
        {
            get { return httpConfig; }
            set { httpConfig = value; }
        }
    }
}
