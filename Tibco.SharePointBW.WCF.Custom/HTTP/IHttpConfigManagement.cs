/*
 * Contract for HTTP notification settings kept on a site collection's root web, and for HTTP
 * destinations attached to a list per event type and notification type. Only the root-web Delete
 * and Get members are WCF operations. The Add member and the list-level members are reachable in
 * process only.
 */
using System;
using System.ServiceModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    [ServiceContract(Namespace = "http://services.sharepointbwplugin.example/EMSServerConfigManagement/")]
    public interface IHttpConfigManagement
    {
        void AddHttpServerConfigInfo4RootWeb(string sharePointURL, HttpConfig httpConfig);

        [OperationContract]
        void DeleteHttpServerConfigInfo4RootWeb(string sharePointURL, HttpConfig httpConfig);

        [OperationContract]
        HttpConfig GetHttpServerConfigInfoByKey4RootWeb(string sharePointURL);


        void AddHTTPDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, String eventType, String notificationType, HttpConfig httpconfig);

        void DeleteHTTPDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, String eventType, String notificationType, HttpConfig httpconfig);

    }
}
