/*
 * Describes one web application and its site collections. GetAllWebApplications4LocalFarm returns
 * a list of these. The combo-box methods take that list to fill the web application and site
 * collection drop-downs.
 */
using System.Collections.Generic;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// VO class to contain the webapplication and webisite including the EMS info
    /// </summary>
    public class WebApplicationsVO
    {
        private string webApplicationName;
        private string webApplicationGUID;
        /// <summary>
        /// This list is not created here and stays null until set. Its StrItemVO entries compare by
        /// id only.
        /// </summary>
        private List<StrItemVO> webSites;
        /// <summary>
        /// A second per-site list that pairs each site collection with its EMSConfig. Nothing here
        /// keeps it in step with WebSites.
        /// </summary>
        private List<WebSiteWithEMSConfigVO> webSiteWithEMSConfigs;

        public string WebApplicationName { get { return webApplicationName; } set { webApplicationName = value; } }
        public string WebApplicationGUID { get { return webApplicationGUID; } set { webApplicationGUID = value; } }
        public List<StrItemVO> WebSites { get { return webSites; } set { webSites = value; } }
        public List<WebSiteWithEMSConfigVO> WebSiteWithEMSConfigs { get { return webSiteWithEMSConfigs; } set { webSiteWithEMSConfigs = value; } }
    }
}
