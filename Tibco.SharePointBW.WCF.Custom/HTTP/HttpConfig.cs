/*
 * Holds HTTP connection settings (server URL, retry values, certificate and login credentials, SSL
 * flag) as a data contract and converts them to and from a flat XML string. Serializing uses
 * reflection over the public properties: it writes one child element per property under an
 * HttpConfig root and encrypts Password and CertificatePassword with a caller key, marking those
 * elements encrypted="true". Restoring reads the child elements back onto a fresh object and
 * decrypts only the marked password elements, with the same key. The static key strings name the
 * storage locations and notification kinds that HttpConfigManagement uses.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    /// <summary>
    /// TIBCO BW為SharePoint開發的 HTTP 設定
    /// </summary>
    [DataContract]
    public class HttpConfig
    {
        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public string ServerUrl
        {
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public int Retries
        {
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public int RetriesInterval
        {
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public string CertificateName
        {
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public string CertificatePassword
        {
            // Serialized encrypted with the caller's key, or masked in the log form.
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public string Password
        {
            // Same handling as CertificatePassword, since both names are special-cased in
            // serialize and restore.
            get;
            set;
        }

        /// <summary>
        /// TIBCO BW為SharePoint開發的 HTTP 設定
        /// </summary>
        [DataMember]
        public bool UseSsl
        {
            // Serialized as "True" or "False", which RestoreHttpConfigByXML turns back into a bool
            // with Convert.ToBoolean.
            get;
            set;
        }

        #region " SharePoint 2010 : 使用 xml 的方式儲存 http 設定 / 注意和BWCommon.HttpConfig不一樣 "
        /// <summary>
        /// 使用XML方式保存HTTP設定 
        /// </summary>
        public static string HTTP_CONFIG_KEY = "tibco.sharepoint.http.config.key";

        public static string HTTP_CONFIG_DESTINATION_NAME_KEY_4_EVENT_HANDLE = "tibco.sharepoint.http.config.key.eventhandle";
        public static string HTTP_CONFIG_DESTINATION_NAME_KEY_4_REFRESH_DATA = "tibco.sharepoint.http.config.key.refreshdata";
        /// <summary>
        /// Compared with the notificationType argument in
        /// HttpConfigManagement.UpdateDestinationName4List, where it selects a per-list property
        /// key built from HTTP_CONFIG_KEY.
        /// </summary>
        public static string NOTIFICATION_TYPE_EVENT_HANDLER = "EventHandler";
        public static string NOTIFICATION_TYPE_REFRESH_DATA = "RefreshData";

        /// <summary>
        /// 由XML string轉為HttpConfig
        /// </summary>
        /// <param name="xmlstring"></param>
        /// <param name="decryptKey">解密用Key</param>
        /// <returns>httpconfig,錯誤produce config with default value!</returns>
        public static HttpConfig RestoreHttpConfigByXML(string xmlstring, string decryptKey)
        {
            //返回值
            HttpConfig returnObj = new HttpConfig();
            
            // The result starts as a default HttpConfig, so an element that is missing or fails to
            // convert leaves its property at null, 0 or false instead of failing the call.
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                // Malformed or null XML, or a missing HttpConfig root (null node at ChildNodes),
                // lands in the outer catch, which logs the error and still returns the object
                // built so far.
                xmlDocument.LoadXml(xmlstring);

                // The bare name matches only a root element named HttpConfig, which is the name
                // SerializeToXMLstring writes.
                XmlNode xmlNode = xmlDocument.SelectSingleNode("HttpConfig");
                XmlNodeList childNodeList = xmlNode.ChildNodes;
                Type type = returnObj.GetType();
                foreach (XmlNode childNode in childNodeList)
                {
                    string field = childNode.Name;
                    // InnerText is "" for an empty element, which is what the serializer writes
                    // for a null string property.
                    object valueObj = childNode.InnerText;
                    //for pasword
                    if (field == "Password" || field == "CertificatePassword")
                    {
                        string valueString = valueObj == null ? "" : valueObj.ToString();
                        // Only values flagged encrypted="true" are decrypted. The log form writes
                        // its mask with no flag, so restoring that form sets the mask text itself
                        // as the password.
                        XmlAttribute encryptedAttribute = childNode.Attributes["encrypted"];
                        if (!string.IsNullOrEmpty(valueString) && encryptedAttribute != null
                            && "true" == encryptedAttribute.Value)
                        {
                            // decryptKey must equal the key used to serialize;
                            // HttpConfigManagement passes GlobalSecurityKey for both.
                            valueObj = UtilEncryption.Decrypt(valueString, decryptKey);
                        }
                    }
                    //for use ssl
                    if ("UseSsl".Equals(field))
                        valueObj = Convert.ToBoolean(valueObj);

                    try
                    {
                        // Element names map to properties by exact, case-sensitive name. An
                        // unknown element gives a null property, and the resulting exception is
                        // caught below, so only that element is skipped.
                        var property = type.GetProperty(field);
                        // ChangeType converts the text to the property's type, for example "3"
                        // becomes 3 for Retries. Text that does not parse throws, is logged, and
                        // leaves the default.
                        property.SetValue(returnObj, Convert.ChangeType(valueObj, property.PropertyType), null);
                    }
                    catch (Exception e)
                    {
                        // Per-element catch, so the loop continues with the next element.
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    }
                }
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
            }
            return returnObj;
        }

        /// <summary>
        /// 藉由xml序列化，加上加密
        /// </summary>
        /// <param name="encryptKey">加密用Key</param>
        /// <param name="ignorePassword">使用 ############ 替換掉password</param>
        /// <returns>xml string</returns>
        protected string SerializeToXMLstring(string encryptKey, bool ignorePassword)
        {
            // A detached document with one HttpConfig root and no XML declaration, so OuterXml
            // holds only the element tree.
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement rootElement = xmlDocument.CreateElement("HttpConfig");
            xmlDocument.AppendChild(rootElement);

            Type type = this.GetType();
            // The element set comes from the runtime type's public properties, so an added
            // property is serialized with no further change here.
            var propertyInfos = type.GetProperties();
            foreach (var propertyInfo in propertyInfos)
            {
                string name = propertyInfo.Name;
                XmlElement subElement = xmlDocument.CreateElement(name);
                // Every property gets an element, even an empty one.
                rootElement.AppendChild(subElement);
                //取值
                object field = type.GetProperty(name).GetValue(this, null);
                // Convert.ToString gives "" for null, decimal text for the ints and "True"/"False"
                // for UseSsl, and RestoreHttpConfigByXML parses all of these back.
                string valueString = Convert.ToString(field);
                //若為非空字串
                if (valueString != null && valueString.Length > 0)
                {
                    // These two names must match the names checked in RestoreHttpConfigByXML, or
                    // the values would not be decrypted on restore.
                    if (name == "Password" || name == "CertificatePassword")
                    {
                        //密碼類欄位要加密
                        if (!ignorePassword)
                        {
                            XmlAttribute typeAttr = xmlDocument.CreateAttribute("encrypted");
                            typeAttr.Value = "true";
                            subElement.Attributes.Append(typeAttr);
                            // The encrypted text replaces the plain value, and the attribute added
                            // above tells the restore step to decrypt it.
                            valueString = UtilEncryption.Encrypt(valueString, encryptKey);
                        }
                        else
                            valueString = "#############";
                    }

                    // Only non-empty values are written, so null or empty strings stay as empty
                    // elements.
                    subElement.InnerText = valueString;
                }
            }

            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// 藉由xml序列化，加上加密
        /// </summary>
        /// <param name="encryptKey">加密用Key</param>
        /// <returns>xml string</returns>
        public string SerializeToXMLstring(string encryptKey)
        {
            // This is the storage form; passwords come out encrypted with encryptKey.
            return SerializeToXMLstring(encryptKey, false);
        }

        /// <summary>
        /// 藉由xml序列化，創造log用xml
        /// 忽略密碼
        /// </summary>
        /// <returns>xml string</returns>
        public string SerializeToXMLstringForLog()
        {
            // The key argument is not used here, because ignorePassword skips encryption and masks
            // passwords instead.
            return SerializeToXMLstring("", true);
        }
        #endregion
    }
}
