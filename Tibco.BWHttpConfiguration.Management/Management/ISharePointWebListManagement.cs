/*
 * Contract implemented by SharePointWebListManagement for reading webs, lists, local-farm web
 * applications and configured list operations. GetListOperationNames also appends to the
 * httpDestinations list passed in.
 */
using System.Collections.Generic;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public interface ISharePointWebListManagement
    {
        List<StrItemVO> GetWebNames(string siteURL, bool includeRootWeb);

        List<StrItemVO> GetListNamesByWebID(string siteURL, System.Guid guidWeb);

        List<WebApplicationsVO> GetAllWebApplications4LocalFarm();

        List<string[]> GetListOperationNames(string spSiteURL, string spWebNameID, string listID, List<string> lsEventType,List<HTTPDestinationVO> httpDestinations);


    }
}
