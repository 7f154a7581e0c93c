/*
 * Carries the EMS connection settings as a data contract and converts them to and from an XML
 * string with an EMSConfig root and one child element per public property. Writing walks the
 * properties by reflection. Depending on the caller, it either encrypts the three password values
 * with a key and marks them encrypted="true", or masks them for logging. Reading parses that XML,
 * decrypts marked passwords, turns the four flag elements back into booleans and sets each
 * property by name, so the same key must be used in both directions.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Serialization;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    [DataContract]
    public class EMSConfig
    {
        public static string Delimiter = "@@##";
        public static string IdentifyEMSConfig = "Tibco.SharePoint.EMS.Config";

        public static string ConnectionFactoryType_Topic = "Topic";
        public static string ConnectionFactoryType_Queue = "Queue";

        public static string HTTP_CONFIG_KEY = "tibco.sharepoint.http.config.key";
        public static string EMS_CONFIG_KEY = "tibco.sharepoint.ems.config.key";
        public static string EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC = "tibco.sharepoint.ems.config.topic.key.eventhandle";
        public static string EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC = "tibco.sharepoint.ems.config.topic.key.refreshdata";
        public static string EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE = "tibco.sharepoint.ems.config.queue.key.eventhandle";
        public static string EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE = "tibco.sharepoint.ems.config.queue.key.refreshdata";
        public static string[] EMS_CONFIG_DESTINATION_NAME_KEYS = new string[] { EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_TOPIC, EMS_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE_QUEUE, EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_QUEUE, EMS_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA_TOPIC };

        public static string xmlHead = "<?xml version=\"1.0\" encoding=\"utf-8\"?> <EMSConfig>";
        public static string xmlTail = "</EMSConfig>";

        public static string NOTIFICATION_TYPE_EVENT_HANDLER = "EventHandler";
        public static string NOTIFICATION_TYPE_REFRESH_DATA = "RefreshData";

        [DataMember]
        public String ClientID { get; set; }

        [DataMember]
        public bool IsPersistent { get; set; }

        // value could be TOPIC/QUEUE
        [DataMember]
        public String ConnectFactoryType { get; set; }

        [DataMember]
        public String DestinationName { get; set; }

        [DataMember]
        public bool UsedJNDI { get; set; }

        [DataMember]
        public String ProviderURL { get; set; }

        [DataMember]
        public String EMSUserName { get; set; }

        [DataMember]
        public String EMSPassword { get; set; }

        [DataMember]
        public String JNDIContextFactory { get; set; }

        [DataMember]
        public String JNDIContextURL { get; set; }

        [DataMember]
        public String JNDITopicConnectionFactory { get; set; }

        [DataMember]
        public String JNDIQueueConnectionFactory { get; set; }

        [DataMember]
        public String JNDIUsername { get; set; }

        [DataMember]
        public String JNDIPassword { get; set; }

        [DataMember]
        public bool UsedSSL { get; set; }

        [DataMember]
        public String SSLCertsPath { get; set; }
        
        [DataMember]
        public String SSLIdentity { get; set; }

        [DataMember]
        public String SSLPassword { get; set; }

        [DataMember]
        public bool IsVerifyTagetHostName { get; set; }

        [DataMember]
        public String SSLTargetHostname { get; set; }

        /// <summary>
        /// Produces a copy for logging: no key is used, and any non-empty password is written as a
        /// run of '#' characters.
        /// </summary>
        public String SerializeToXMLstringForLog()
        {
            return SerializeToXMLstring("", true);
        }

        /// <summary>
        /// Produces the storable form: non-empty passwords are encrypted with encryptKey and can be
        /// read back by RestoreEMSConfigByXML with the same key.
        /// </summary>
        public String SerializeToXMLstring(String encryptKey) 
        {
            return SerializeToXMLstring(encryptKey, false);
        }
        
        protected String SerializeToXMLstring(String encryptKey, bool ignorePassword)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement xmlEMSConfig = xmlDoc.CreateElement("EMSConfig");
            xmlDoc.AppendChild(xmlEMSConfig);

            // GetType returns the runtime type, so properties added by a subclass are written too.
            Type classType = this.GetType();
            System.Reflection.PropertyInfo[] properties = classType.GetProperties();
            string pname;
            XmlElement xmlPropertyName;
            object pvalue;
            string strvalue;
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                pname = property.Name;
                xmlPropertyName = xmlDoc.CreateElement(pname);
                // Every property gets an element even when its value is null or empty, and in that
                // case the element stays empty; for example, a null SSLIdentity becomes
                // <SSLIdentity />.
                xmlEMSConfig.AppendChild(xmlPropertyName);

                pvalue = classType.GetProperty(pname).GetValue(this, null);
                // Convert.ToString writes booleans as "True" or "False", which Convert.ToBoolean
                // accepts when reading back.
                strvalue = Convert.ToString(pvalue);
                if (null != strvalue && strvalue.Length > 0) 
                {
                    // Only these three names are treated as secrets; an empty password stays empty
                    // and is neither encrypted nor masked.
                    if ("EMSPassword" == pname || "JNDIPassword" == pname || "SSLPassword" == pname) 
                    {
                        if (!ignorePassword)
                        {
                            XmlAttribute xmlAtt = xmlDoc.CreateAttribute("encrypted");
                            xmlAtt.Value = "true";
                            xmlPropertyName.Attributes.Append(xmlAtt);

                            strvalue = UtilEncryption.Encrypt(strvalue, encryptKey);
                        }
                        else
                        {
                            strvalue = "#############";
                        }
                    }
                    xmlPropertyName.InnerText = strvalue;
                }
            }

            return xmlDoc.OuterXml;
        }


        public static EMSConfig RestoreEMSConfigByXML(String xmlstring, String decryptKey)
        {
            EMSConfig jmsConfig = new EMSConfig();

            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, LoadXml does not fetch external resources referenced by the
            // input.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(xmlstring);
                // The root must be named EMSConfig; otherwise this returns null, the next line
                // throws, and the outer catch returns an EMSConfig with default values.
                XmlNode xmlJMSConfigList = xmlDoc.SelectSingleNode("EMSConfig");
                XmlNodeList children = xmlJMSConfigList.ChildNodes;

                Type type = jmsConfig.GetType();

                string pname;
                Object pvalue;

                string strValue;
                XmlAttribute encryptedAtt;
                foreach (XmlNode child in children)
                {
                    pname = child.Name;

                    // InnerText of an empty element is "", so a string that was null before
                    // serializing comes back as an empty string.
                    pvalue = child.InnerText;
                    if ("EMSPassword" == pname || "JNDIPassword" == pname || "SSLPassword" == pname)
                    {
                        strValue = (pvalue == null) ? "" : pvalue.ToString();
                        encryptedAtt = child.Attributes["encrypted"];
                        // A password is decrypted only when it is non-empty and carries
                        // encrypted="true"; a masked log copy has no such attribute, so its '#'
                        // text is restored unchanged.
                        if (!String.IsNullOrEmpty(strValue) && null != encryptedAtt && "true" == encryptedAtt.Value)
                        {
                            pvalue = UtilEncryption.Decrypt(strValue, decryptKey);
                        }
                    }

                    if ("UsedJNDI".Equals(pname) || "UsedSSL".Equals(pname) || "IsPersistent".Equals(pname) || "IsVerifyTagetHostName".Equals(pname))
                    {
                        // A flag text that is not a boolean string throws here, outside the inner
                        // try, so the outer catch ends the loop and later elements are not
                        // applied.
                        pvalue = Convert.ToBoolean(pvalue);
                    }

                    try
                    {
                        // An element whose name matches no property makes GetProperty return null;
                        // the resulting exception is logged and the loop moves on to the next
                        // element.
                        type.GetProperty(pname).SetValue(jmsConfig, pvalue, null);
                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    }

                }

            }
            catch (Exception e) 
            {
                // Any parse failure is logged and the partly filled object is still returned, so
                // this method never returns null.
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
            }

            return jmsConfig;

        }


    }

}
