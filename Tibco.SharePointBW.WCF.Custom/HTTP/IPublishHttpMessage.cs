/*
 * In-process contract for sending a message with named properties to the HTTP destination that an
 * HttpConfig describes.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    public interface IPublishHttpMessage
    {
        void PublishHttpMessages(HttpConfig httpConfig, string msg, IDictionary<string, object> properties);
    }
}
