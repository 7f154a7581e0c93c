/*
 * Chooses and runs an EMS publisher for a stored configuration and turns the outcome into a result
 * string. PublishJMSMessage uses the JNDI publisher when UsedJNDI is set and the direct
 * PublishEmsMessage otherwise. It then sends to a topic when ConnectFactoryType equals the topic
 * constant, and to a queue in every other case. Any exception from the publisher becomes
 * FAILED_PREFIX plus the exception message; success returns SUCESS_PREFIX alone.
 */
using System;
using System.Collections.Generic;
using Tibco.SharePointBW.WCF.Custom.Constants;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    public class PublishEmsMessageService
    {
        /// <summary>
        /// Set once by the constructor and read on every publish; a null value is caught only when
        /// a publish is attempted.
        /// </summary>
        private EMSConfig emsConfig;

        public PublishEmsMessageService(EMSConfig emsConfig)
        {
            this.emsConfig = emsConfig;
        }

        /// <summary>
        /// Convenience overload that sends with no custom properties.
        /// </summary>
        public string PublishJMSMessage(string msg)
        {
            return PublishJMSMessage(msg, null);
        }

        /// <summary>
        /// This method is used to publish the message to TIBCO Topic or Queue.
        /// </summary>
        /// <param name="msg">The message will be sent</param>
        /// <param name="properties">The custom properties and value. It could be null.</param>
        /// <returns>It will return the success-- if the message is sent successfully or return the failed message to end user.</returns>
        public string PublishJMSMessage(string msg, IDictionary<String, Object> properties)
        {
            LogManagement.WriteLine("Enter PublishEmsMessageService-->PublishJMSMessage", LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
            // A null config throws before the try block, so the caller gets an exception and not a
            // failure string.
            if (emsConfig == null)
            {
                throw new Exception("The EMSConfig object is null.");
            }

            IPublishEmsMessage publishMsgProxy = null;
            LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage-->EMSConfig():" + emsConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
            try
            {
                if (emsConfig.UsedJNDI)
                {
                    publishMsgProxy = new PublishJNDIEMSMessage();
                    // Equals is called on the constant, so a null ConnectFactoryType falls to the
                    // queue branch without throwing.
                    if (WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC.Equals(emsConfig.ConnectFactoryType))
                    {
                        LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage-->PublishJNDIEMSMessage-->PublishTopicMessage():" + emsConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        publishMsgProxy.PublishTopicMessage(emsConfig, msg, properties);
                    }
                    else
                    {
                        LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage-->PublishJNDIEMSMessage-->SendQueueMessage():" + emsConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        publishMsgProxy.SendQueueMessage(emsConfig, msg, properties);
                    }
                }
                else
                {
                    publishMsgProxy = new PublishEmsMessage();

                    if (WCFConstants.CONNECTION_FACTORY_TYPE_TOPIC.Equals(emsConfig.ConnectFactoryType))
                    {
                        LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage-->PublishEmsMessage-->PublishTopicMessage():" + emsConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        publishMsgProxy.PublishTopicMessage(emsConfig, msg, properties);
                    }
                    else
                    {
                        LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage-->PublishEmsMessage-->PublishTopicMessage():" + emsConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        publishMsgProxy.SendQueueMessage(emsConfig, msg, properties);
                    }
                }


            }
            catch (Exception e)
            {
                // Catches failures from either publisher, including the plain exceptions they
                // rethrow, and reports them as a string; callers detect failure by checking the
                // prefix.
                LogManagement.WriteLine("PublishEmsMessageService-->PublishJMSMessage: it catchs the excpetion:" + e.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                return WCFConstants.FAILED_PREFIX + e.Message;
            }
            return WCFConstants.SUCESS_PREFIX;
        }
    }
}
