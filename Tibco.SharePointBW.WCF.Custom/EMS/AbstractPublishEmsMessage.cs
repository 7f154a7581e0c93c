/*
 * Serves as the base for EMS publishers. Subclasses supply topic and queue sending and connection
 * factory creation. This class adds two helpers: one copies a property dictionary onto a message,
 * and one splits a semicolon-separated list of SSL trust file paths.
 */
using System;
using System.Collections.Generic;
using TIBCO.EMS;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    public abstract class AbstractPublishEmsMessage : IPublishEmsMessage
    {
        public abstract void PublishTopicMessage(EMSConfig emsConfig, string msg, IDictionary<string, object> properties);

        public abstract TopicConnectionFactory GetJMSTopicConnectionFactory(EMSConfig emsConfig);

        public abstract void SendQueueMessage(EMSConfig emsConfig, string msg, IDictionary<string, object> properties);

        public abstract QueueConnectionFactory GetJMSQueueConnectionFactory(EMSConfig emsConfig);

        /// <summary>
        /// Does nothing for a null message or a null or empty dictionary. The type checks run in
        /// order, and the first match picks the typed setter. A boxed short, decimal or DateTime
        /// matches none of them and is sent as its ToString form.
        /// </summary>
        protected void SetMessageProperties(Message message, IDictionary<string, Object> properties)
        {
            if (message == null || properties == null || properties.Count == 0)
            {
                return;
            }

            Object v;
            foreach (string key in properties.Keys)
            {
                v = properties[key];
                // A null value is stored as an empty string property rather than skipped.
                if (v == null)
                {
                    message.SetStringProperty(key, "");
                    continue;
                }

                if (v is String)
                {
                    message.SetStringProperty(key, v.ToString());
                }
                else if (v is bool)
                {
                    message.SetBooleanProperty(key, Convert.ToBoolean(v));
                }
                else if (v is int)
                {
                    message.SetIntProperty(key, Convert.ToInt32(v));
                }
                else if (v is long)
                {
                    message.SetLongProperty(key, Convert.ToInt64(v));
                }
                else if (v is float)
                {
                    message.SetFloatProperty(key, Convert.ToSingle(v));
                }
                else if (v is double)
                {
                    message.SetDoubleProperty(key, Convert.ToDouble(v));
                }
                else
                {
                    message.SetStringProperty(key, v.ToString());
                }

            }
        }

        /// <summary>
        /// Returns an empty list for null or whitespace-only input. Otherwise it splits on ';'
        /// without trimming, so "a.pem;b.pem" yields two entries.
        /// </summary>
        protected List<String> GetSSLTrustFileList(String sslCertsPathFromUI) 
        {
            List<String> pathList = new List<String>();

            if (null != sslCertsPathFromUI && sslCertsPathFromUI.Trim().Length > 0)
            {

                string[] paths = sslCertsPathFromUI.Split(';');
                if (null != sslCertsPathFromUI && sslCertsPathFromUI.Length > 0)
                {
                    pathList.AddRange(paths);
                }
            }

            return pathList;
        }

    }
}
