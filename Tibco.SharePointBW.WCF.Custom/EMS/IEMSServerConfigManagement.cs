/*
 * Declares the WCF contract for storing, reading and deleting EMS server settings and destination
 * names at three SharePoint scopes: the root web of a site collection, a single web, and a single
 * list. Web-level and list-level members find their target from the site URL together with
 * useGUID, webTag and listTag. Only the four members marked OperationContract are exposed by the
 * service. The other members belong to the interface for implementing classes and in-process
 * callers, but WCF clients cannot reach them.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

using Tibco.SharePointBW.Common;


namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    [ServiceContract(Namespace = "http://services.sharepointbwplugin.example/EMSServerConfigManagement/")]
    public interface IEMSServerConfigManagement
    {
        /// <summary>
        /// This is not an operation, so it can only be called in process. The root-web scope is
        /// chosen by the site URL alone.
        /// </summary>
        void AddEMSServerConfigInfo4RootWeb(string sharePointURL, EMSConfig emsConfig);

        void DeleteEMSServerConfigInfo4RootWeb(string sharePointURL, EMSConfig emsConfig);

        [OperationContract]
        EMSConfig GetEMSServerConfigInfoByKey4RootWeb(string sharePointURL);

        void AddEMSServerConfigInfo4Web(string sharePointURL, bool useGUID, string webTag, EMSConfig emsConfig);

        void DeleteEMSServerConfigInfo4Web(string sharePointURL, bool useGUID, string webTag, EMSConfig emsConfig);

        EMSConfig GetEMSServerConfigInfoByKey4Web(string sharePointURL, bool useGUID, string webTag);

        void AddEMSServerConfigInfo4List(string sharePointURL, bool useGUID, string webTag, string listTag, EMSConfig emsConfig);

        [OperationContract]
        void DeleteEMSServerConfigInfo4List(string sharePointURL, bool useGUID, string webTag, string listTag, EMSConfig emsConfig);

        EMSConfig GetEMSServerConfigInfoByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag);

        /// <summary>
        /// Destination names are kept per list, keyed by notification type and connection factory
        /// type. The matching Delete and Get members take the same keys.
        /// </summary>
        void AddEMSDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, string notificationType, string destinationName, string connectionFactoryType);

        void DeleteEMSDestinationName4List(string sharePointURL, bool useGUID, string webTag, string listTag, string notificationType, string connectionFactoryType);

        [OperationContract]
        string GetEMSDestinationNameByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag, string notificationType, string connectionFactoryType);

        [OperationContract]
        string[] GetEMSDestinationConfigByKey4List(string sharePointURL, bool useGUID, string webTag, string listTag, string notificationType);

        List<string[]> GetEMSDestinationNameByWeb(string sharePointURL, bool useGUID, string webTag, string notificationType, string connectionFactoryType);

        List<string[]> GetEMSDestinationNameBySiteCollection(string sharePointURL, List<string> lsNotificationType);


    }

}
