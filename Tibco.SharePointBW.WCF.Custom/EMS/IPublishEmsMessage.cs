/*
 * Contract for sending a text message with named properties through EMS, either published to a
 * topic or sent to a queue, and for obtaining the connection factories, all described by an
 * EMSConfig. It has no service attributes, so it is used in process only.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using TIBCO.EMS;

using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    public interface IPublishEmsMessage
    {
        TopicConnectionFactory GetJMSTopicConnectionFactory(EMSConfig emsConfig);
        QueueConnectionFactory GetJMSQueueConnectionFactory(EMSConfig emsConfig);

        void PublishTopicMessage(EMSConfig emsConfig, string msg, IDictionary<string, object> properties);
        void SendQueueMessage(EMSConfig emsConfig, string msg, IDictionary<string, object> properties);

    }
}
