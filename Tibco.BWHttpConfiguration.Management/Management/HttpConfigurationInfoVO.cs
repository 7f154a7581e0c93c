/*
 * HTTP counterpart of EMSConfigurationInfoVO: links a web application name and GUID string and a
 * site collection picker item to an HttpConfig. The properties are plain settable fields with no
 * checks.
 */
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.HTTP;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class HttpConfigurationInfoVO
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
        /// IConfigureCommonService reads this, together with the web application fields, to
        /// preselect both combo boxes.
        /// </summary>
        private StrItemVO siteCollectionItemVO;
        public StrItemVO SiteCollectionItemVO
        {
            get { return siteCollectionItemVO; }
            set { this.siteCollectionItemVO = value; }
        }

        private HttpConfig httpConfig;

        public HttpConfig HttpConfig
        {
            get { return httpConfig; }
            set { httpConfig = value; }
        }
    }
}
