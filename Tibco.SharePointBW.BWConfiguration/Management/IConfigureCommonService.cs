using Microsoft.SharePoint;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// This has no access modifier, so the interface is internal and visible only inside this
    /// assembly.
    /// </summary>
    interface IConfigureCommonService
    {
        /// <summary>
        /// Populate WebApplication List in comboBox cmbWebApplication
        /// </summary>
        /// <param name="cmbWebApplication"></param>
        /// <param name="lsWebApplicationsVO"></param>
        void LoadWebApplicationCombox(ComboBox cmbWebApplication, List<WebApplicationsVO> lsWebApplicationsVO);

        /// <summary>
        /// Populate SiteCollection List in comboBox cmbSiteColl according to selected web application
        /// </summary>
        /// <param name="cmbWebApplication"></param>
        /// <param name="cmbSiteColl"></param>
        /// <param name="defaultSiteColl"></param>
        void PopSiteCollectionByWebApplication(ComboBox cmbWebApplication, ComboBox cmbSiteColl, string defaultSiteColl, List<WebApplicationsVO> lsWebApplicationsVO);

        /// <summary>
        /// Unlike the other members, this takes no ComboBox. It works from the web application ID
        /// as a string plus the list the caller passes in.
        /// </summary>
        List<StrItemVO> GetAllSelectedWebSiteCollectionByWebApplication(string webApplicationID, List<WebApplicationsVO> lsWebApplicationsVO);

        /// <summary>
        /// Load Selected WebApplication and SiteCollection after page postback.
        /// </summary>
        /// <param name="cmbWebApplication"></param>
        /// <param name="cmbSiteCollection"></param>
        /// <param name="EmsConfigInfoVO"></param>
        void LoadSelectedWebApplicationAndSiteCollection(ComboBox cmbWebApplication, ComboBox cmbSiteCollection, EMSConfigurationInfoVO EmsConfigInfoVO);
    }
}
