/*
 * Wraps PublishHttpMessage for a stored HTTP configuration and reports the result as a string:
 * SUCESS_PREFIX on success, or FAILED_PREFIX plus the exception message when every attempt fails
 * or sending throws.
 */
using System;
using System.Collections.Generic;
using Tibco.SharePointBW.WCF.Custom.Constants;
using Tibco.SharePointBW.Common;


namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    public class PublishHttpMessageService
    {
        private HttpConfig httpConfig;

        public PublishHttpMessageService(HttpConfig httpConfig)
        {
            this.httpConfig = httpConfig;
        }

        public string PublishHttpMessage(string msg, IDictionary<String, Object> properties)
        {
            LogManagement.WriteLine("Enter PublishHttpMessageService-->PublishHTTPMessage", LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
            // A null config throws outside the try block, so it reaches the caller as an exception
            // and not as a failure string.
            if (httpConfig == null) {
                throw new Exception("The HttpConfig object is null.");
            }

            IPublishHttpMessage response = null;
            LogManagement.WriteLine("PublishHttpMessageService-->PublishHTTPMessage-->HTTPConfig():" + httpConfig.SerializeToXMLstringForLog(), LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);

            try {
                // Both branches use the same publisher; SSL is applied inside CreateHttpWebRequest
                // when the request is built.
                if (httpConfig.UseSsl)
                {
                    response = new PublishHttpMessage();
                    response.PublishHttpMessages(httpConfig, msg, properties);
                }
                else
                {
                    response = new PublishHttpMessage();
                    response.PublishHttpMessages(httpConfig, msg, properties);
                }
            }
            catch (Exception e)
            {
                LogManagement.WriteLine("PublishHttpMessageService-->PublishHttpMessage: it catchs the excpetion:" + e.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                return WCFConstants.FAILED_PREFIX + e.Message;
            }
            return WCFConstants.SUCESS_PREFIX;
        }
    }
}
