/*
 * Fills Windows Forms combo boxes for picking a web application and its site collections from a
 * list of WebApplicationsVO records. LoadWebApplicationCombox lists a placeholder entry followed
 * by one item per web application, keyed by its GUID. PopSiteCollectionByWebApplication reads the
 * web application combo's current selection, resets the site collection combo to a default entry,
 * and appends that application's site collections found through
 * GetAllSelectedWebSiteCollectionByWebApplication. LoadSelectedWebApplicationAndSiteCollection
 * instead shows one fixed pair taken from an existing EMS configuration and locks both boxes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    class ConfigureCommonService : IConfigureCommonService
    {
        /// <param name="cmbWebApplication">Combobox to be popuated with Web Applications</param>
        public void LoadWebApplicationCombox(ComboBox cmbWebApplication, List<WebApplicationsVO> lsWebApplicationsVO)
        {
            // A null or empty list leaves the combo box untouched, including any items it already
            // holds.
            if (lsWebApplicationsVO != null && lsWebApplicationsVO.Count > 0)
            {
                cmbWebApplication.Items.Clear();

                // The placeholder uses NOT_SELECTED_NAME as both id and text;
                // PopSiteCollectionByWebApplication compares the selected id with this constant to
                // detect that no real web application is chosen.
                StrItemVO webApplicationEmptyItem = new StrItemVO();
                webApplicationEmptyItem.id = ConstantsBWConfiguration.NOT_SELECTED_NAME;
                webApplicationEmptyItem.name = ConstantsBWConfiguration.NOT_SELECTED_NAME;
                cmbWebApplication.Items.Add(webApplicationEmptyItem);

                StrItemVO item;
                foreach (WebApplicationsVO webApplication in lsWebApplicationsVO)
                {
                    item = new StrItemVO();
                    // The GUID becomes the item id, which
                    // GetAllSelectedWebSiteCollectionByWebApplication later matches against
                    // WebApplicationGUID.
                    item.id = webApplication.WebApplicationGUID;
                    item.name = webApplication.WebApplicationName;
                    cmbWebApplication.Items.Add(item);
                }

                if (cmbWebApplication.Items.Count > 0)
                {
                    // Index 0 is the placeholder, so the box starts with no real web application
                    // selected.
                    cmbWebApplication.SelectedIndex = 0;
                    UtilHelper.AdjustComboBoxDropDownListWidth(cmbWebApplication);
                }
            }
        }

        /// <summary>
        /// Scans the list in order and returns the WebSites of the first record whose GUID equals
        /// webApplicationID; returns null when the list is null, empty or has no matching record.
        /// </summary>
        public List<StrItemVO> GetAllSelectedWebSiteCollectionByWebApplication(String webApplicationID, List<WebApplicationsVO> lsWebApplicationsVO)
        {
            List<StrItemVO> lsSiteCollection = null;
            if (lsWebApplicationsVO != null && lsWebApplicationsVO.Count > 0)
            {
                foreach (WebApplicationsVO webAppVO in lsWebApplicationsVO)
                {
                    if (webApplicationID.Equals(webAppVO.WebApplicationGUID))
                    {
                       lsSiteCollection = webAppVO.WebSites;
                       break;
                    }
                }
            }

            return lsSiteCollection;
        }

        public void PopSiteCollectionByWebApplication(ComboBox cmbWebApplication, ComboBox cmbSiteColl, string defaultSiteColl, List<WebApplicationsVO> lsWebApplicationsVO)
        {
            // The selection may be null when nothing is chosen; that case is handled after the
            // reset below.
            StrItemVO webApplicationItemVO = (StrItemVO)cmbWebApplication.SelectedItem;

            //Clear the combobox and add the default Site Collection into the combobox.
            //Force user to select a valid Site Collection to support Hide Site Collection selections Feature.
            cmbSiteColl.Items.Clear();
            StrItemVO defaultSiteColItemVO = new StrItemVO();
            defaultSiteColItemVO.id = defaultSiteColl;
            defaultSiteColItemVO.name = defaultSiteColl;
            cmbSiteColl.Items.Add(defaultSiteColItemVO);
            // The reset runs before the early returns, so when no web application is chosen or no
            // list is given, the box holds only the default entry.
            cmbSiteColl.SelectedItem = defaultSiteColItemVO;

            if (webApplicationItemVO == null || ConstantsBWConfiguration.NOT_SELECTED_NAME.Equals(webApplicationItemVO.id))
            {
                return;
            }

            if (lsWebApplicationsVO == null || (lsWebApplicationsVO != null && lsWebApplicationsVO.Count <= 0))
            {
                return;
            }

            //Related Site Collections with a Web Applicaiton within a SharePoint Farm should be unique. So the size of become 0 or 1.
            List<StrItemVO> lsSiteColFromSelectedWebApp = GetAllSelectedWebSiteCollectionByWebApplication(webApplicationItemVO.id, lsWebApplicationsVO);
             
            if (lsSiteColFromSelectedWebApp != null && lsSiteColFromSelectedWebApp.Count > 0)
            {
               // Site collections go after the default entry, so index 0 stays the default; for
               // example two site collections give three items with the default still selected.
               cmbSiteColl.Items.AddRange(lsSiteColFromSelectedWebApp.ToArray());
               UtilHelper.AdjustComboBoxDropDownListWidth(cmbSiteColl);
            }
        }

        public void LoadSelectedWebApplicationAndSiteCollection(ComboBox cmbWebApplication, ComboBox cmbSiteCollection, EMSConfigurationInfoVO EmsConfigInfoVO)
        {
            // The combo boxes are filled from the stored configuration rather than from any web
            // application list, each holding exactly one item.
            StrItemVO crtWebAppItemVO = new StrItemVO(EmsConfigInfoVO.WebApplicationGUID, EmsConfigInfoVO.WebApplicationName);

            cmbWebApplication.Items.Clear();
            cmbSiteCollection.Items.Clear();

            cmbWebApplication.Items.Add(crtWebAppItemVO);
            cmbSiteCollection.Items.Add(EmsConfigInfoVO.SiteCollectionItemVO);

            //Select the current record related Web Application ID and Site Collection URL.
            cmbWebApplication.SelectedIndex = 0;
            cmbSiteCollection.SelectedIndex = 0;

            //Prevent user make any change for the current selection.
            cmbWebApplication.Enabled = false;
            cmbSiteCollection.Enabled = false;
        }
    }
}
