using System;
using System.Collections.Generic;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Sites are identified by URL string. The web ID is a Guid for GetListNamesByWebID but a
    /// string for GetListOperationNames, so callers convert between the two forms.
    /// </summary>
    public interface ISharePointWebListManagement
    {
        /// <summary>
        /// Return an List object <StrItemVO> containing all the webs' name including root web
        /// </summary>
        /// <param name="siteURL"></param>
        /// <returns></returns>
        List<StrItemVO> GetWebNames(string siteURL, bool includeRootWeb);

        /// <summary>
        /// Return an List object <StrItemVO> containing all the lists' name
        /// </summary>
        /// <param name="siteURL"></param>
        /// <param name="guidWeb"></param>
        /// <returns></returns>
        List<StrItemVO> GetListNamesByWebID(string siteURL, Guid guidWeb);

        /// <summary>
        /// Use the SharePoint BW API to get the local farm
        /// </summary>
        /// <returns></returns>
        List<WebApplicationsVO> GetAllWebApplications4LocalFarm();

        /// <summary>
        /// Standard event types
        /// </summary>
        /// <returns></returns>
        List<string[]> GetListOperationNames(string spSiteURL, string spWebNameID, string listID, List<string> lsEventType);

    }
}
