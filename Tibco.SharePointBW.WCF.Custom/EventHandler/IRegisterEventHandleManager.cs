/*
 * WCF contract for adding and removing SharePoint event handlers at site, web, list and
 * content-type scope. Each operation takes the matching registration configuration object and
 * returns a string result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.ListAccess;
using Microsoft.SharePoint.Administration;

namespace Tibco.SharePointBW.WCF.Custom.EventHandler
{
    #region Interface [RegisterEventHandleManager]

    [ServiceContract(Namespace = "http://services.sharepointbwplugin.example/RegisterEventHandleManager/")]
    public interface IRegisterEventHandleManager
    {
        [OperationContract]
        String register4Site(RegisterConfigBase registerConfig);

        [OperationContract]
        String unRegister4Site(RegisterConfigBase registerConfig);

        [OperationContract]
        String register4Webs(RegisterConfig4Webs registerConfig);

        [OperationContract]
        String unRegister4Webs(RegisterConfig4Webs registerConfig);

        [OperationContract]
        String register4Lists(RegisterConfig4Lists registerConfig);

        [OperationContract]
        String unRegister4Lists(RegisterConfig4Lists registerConfig);

        /// <summary>
        /// This is not an operation. It takes a live SPList and a list of event type names, so it
        /// can only be called in process, and it reports its outcome as a bool.
        /// </summary>
        bool unregister4List(SPList spList, List<String> lsEventType);

        [OperationContract]
        String register4ContentTypes(RegisterConfig4ContentTypes registerConfig);

        [OperationContract]
        String unRegister4ContentTypes(RegisterConfig4ContentTypes registerConfig);
    }
    #endregion

}
