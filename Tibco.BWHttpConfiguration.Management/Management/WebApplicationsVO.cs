/*
 * One web application as the configuration tool sees it: display name, GUID string, its site
 * collections as picker items, and the site collections that carry stored EMS or HTTP settings.
 * Each property only reads or writes its backing field.
 */
using System.Collections.Generic;
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.HTTP;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class WebApplicationsVO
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
        /// GetAllWebApplications4LocalFarm fills this with one item per site collection, using the
        /// root web URL as id.
        /// </summary>
        private List<StrItemVO> webSites;
        public List<StrItemVO> WebSites
        {
            get { return webSites; }
            set { this.webSites = value; }
        }

        /// <summary>
        /// Holds only the site collections whose root web stores an EMS config, so it can be
        /// shorter than WebSites.
        /// </summary>
        private List<WebSiteWithEMSConfigVO> webSiteWithEMSConfigs;
        public List<WebSiteWithEMSConfigVO> WebSiteWithEMSConfigs
        {
            get { return webSiteWithEMSConfigs; }
            set { this.webSiteWithEMSConfigs = value; }
        }
         /// <summary>
         /// GetAllWebApplications4LocalFarm never sets this, so it is null in the objects that
         /// method returns.
         /// </summary>
         private List<WebSiteWithHttpConfigVO> webSiteWithHttpConfigs;

        public List<WebSiteWithHttpConfigVO> WebSiteWithHttpConfigs
        {
            get { return webSiteWithHttpConfigs; }
            set { webSiteWithHttpConfigs = value; }
        }
    }
}
