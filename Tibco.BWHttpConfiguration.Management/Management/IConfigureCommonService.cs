/*
 * Contract for filling Windows Forms combo boxes with web applications and their site collections
 * from an already loaded List<WebApplicationsVO>, and for preselecting the pair held in an
 * HttpConfigurationInfoVO. It has default internal visibility.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
    interface IConfigureCommonService
    {
        void LoadWebApplicationCombox(ComboBox cmbWebApplication, List<WebApplicationsVO> lsWebApplicationsVO);

        List<StrItemVO> GetAllSelectedWebSiteCollectionByWebApplication(string webApplicationID, List<WebApplicationsVO> lsWebApplicationsVO);

        void PopSiteCollectionByWebApplication(ComboBox cmbWebApplication, ComboBox cmbSiteColl, string defaultSiteColl, List<WebApplicationsVO> lsWebApplicationsVO);

        void LoadSelectedWebApplicationAndSiteCollection(ComboBox cmbWebApplication, ComboBox cmbSiteCollection, HttpConfigurationInfoVO httpConfigInfoVO);
    }
}
