/*
 * Declares the WCF service contract for reading SharePoint lists, field schemas and site data, and
 * for storing operation names on a list; each method is exposed as a service operation.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Tibco.SharePointBW.WCF.Custom.ListAccess
{
    /// <summary>
    /// Changing this namespace changes the XML namespace of every message, so existing clients
    /// would no longer match.
    /// </summary>
    [ServiceContract(Namespace = "http://services.sharepointbwplugin.tibco.example/ListsManagement/")]
    public interface IListsManagement
    {
        [OperationContract]
        SPTibcoList[] GetListsByWebName(string spSiteURL, string spWebName);

        /// <summary>
        /// Lists are identified by both an id and a name.
        /// </summary>
        [OperationContract]
        Boolean StoreEventOperationsToListProp(
          string spSiteURL,
          string spWebName,
          string listId,
          string listName,
          string[] operationNames);

        [OperationContract]
        string QuerySiteData(SiteDataQuery query);

        //BWPLUGIN-124 Sharepoint Plugin - Get list information
        [OperationContract]
        List<SPListField> GetListFieldsSchema(string spSiteURL, string spWebName,
           string listId, string listName, Boolean isIncludedHiddenFields);
    }
}
