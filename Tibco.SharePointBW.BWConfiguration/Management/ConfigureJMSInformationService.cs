/*
 * Checks whether EMS server settings are stored for SharePoint site collections, and tests whether
 * an EMS server accepts a connection. The root-web lookup goes through the EMS configuration
 * manager created in the constructor. The web-application check instead reads the configuration
 * key straight from each site collection's root web property bag. Both connection tests take an
 * EMSConfig and report the outcome as text: "true" on success, otherwise a failure word followed
 * by the exception message, so callers compare the string instead of catching exceptions. The
 * non-JNDI test builds its own topic connection factory, with SSL parameters when the config asks
 * for SSL, while the JNDI test gets its factory from PublishJNDIEMSMessage.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using Tibco.SharePointBW.Common;
using Tibco.SharePointBW.WCF.Custom.EMS;
using TIBCO.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class ConfigureJMSInformationService: IConfigureJMSInformationService
    {
        /// <summary>
        /// Reads stored EMS settings for a site collection; only the root-web existence check uses
        /// it.
        /// </summary>
        private IEMSServerConfigManagement emsServerConfigManagement;

        public ConfigureJMSInformationService()
        {
            this.emsServerConfigManagement = new EMSServerConfigManagement();
        }

        /// <summary>
        /// judge whether the EMS server configuration information for specified site had already exist or not
        /// </summary>
        /// <param name="siteCollectionURL"> Site Collection URL</param>
        public bool IsExistedEMSServerConfigInfoByKey4RootWeb(string siteCollectionURL)
        {
            // Stays false when the manager returns null, meaning no settings are stored for that
            // site collection.
            bool isExist = false;
            try
            {
                EMSConfig emsConfig = emsServerConfigManagement.GetEMSServerConfigInfoByKey4RootWeb(siteCollectionURL);
                if (emsConfig != null)
                {
                    isExist = true;
                }
            }
            catch (Exception ex)
            {
                // The stack trace is logged here because the exception thrown below carries only
                // the message, not the original exception or its trace.
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, this.ToString());
                throw new Exception(ex.Message);
            }

            return isExist;
        }

        /// <summary>
        /// judge whether there are all websites in web application having already configured EMS configuration informaiton
        /// </summary>
        /// <param name="webApplicationGUID">web application GUID</param>
        /// <returns>true or false</returns>
        public bool IsExistedEMSServerConfigInfoByKey4AllWebsInOneWebApplication(string webApplicationGUID)
        {
            // Starts true, so a web application with no site collections counts as fully
            // configured; one site without the key, or any error, turns it false.
            bool returnvalue = true;

            // A value that is not a GUID returns false without touching SharePoint, so the Guid
            // constructor below never sees malformed text.
            if (!UtilHelper.IsGuid(webApplicationGUID))

            {
                return false;
            }

            try
            {
                SPWebApplicationCollection webapplications = SPWebService.ContentService.WebApplications;
                // Indexing by GUID finds the web application in the content service; a failed
                // lookup is caught below and reported as false.
                SPWebApplication spWebCurrentApp = webapplications[new Guid(webApplicationGUID)];
                SPSiteCollection siteCollection = spWebCurrentApp.Sites;
                foreach (SPSite spSiteNew in siteCollection)
                {
                    // The using statement covers the if statement, so each enumerated site is
                    // disposed after its check, including the one that triggers the break.
                    using (spSiteNew)
                    if (!spSiteNew.RootWeb.AllProperties.ContainsKey(EMSConfig.EMS_CONFIG_KEY))
                    {
                        returnvalue= false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as "not all configured" instead of being thrown,
                // unlike the root-web check above.
                LogManagement.WriteLine(ex.Message, LogLevel.ERROR, this.ToString());
                LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, this.ToString());
                returnvalue = false;
            }

            return returnvalue;
        }


        /// <summary>
        /// test JMS connection without JNDI
        /// </summary>
        public string TestJMSConnection4NonJNDI(EMSConfig emsConfig)
        {
            // Returned unchanged only when a connection is created and closed without an
            // exception.
            string resultMesg = "true";
            LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage method.", LogLevel.INFO, this.ToString());
            // Filled only when SSL is on; the SSL factory constructor below receives it, and the
            // plain factory does not use it.
            System.Collections.Hashtable _sslParams = new System.Collections.Hashtable();
            if (emsConfig.UsedSSL)
            {
                LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage: it used SSL.", LogLevel.INFO, this.ToString());
                try
                {
                    EMSSSLFileStoreInfo store = new EMSSSLFileStoreInfo();
                    //client trace
                    _sslParams.Add("TIBCO.EMS.ssl.trace", true);

                    //SSL certificates
                    ArrayList _sslCerts = new ArrayList();
                    // The trusted certificate list holds one fixed file path, and the loop below
                    // registers every entry on the store.
                    _sslCerts.Add("C:/ems/certs/server_root.cert.pem");

                    int cnt = _sslCerts.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        string theCert = (string)_sslCerts[i];
                        store.SetSSLTrustedCertificate(theCert);
                    }

                    //identity of the client
                    String identity = emsConfig.SSLIdentity;
                    String password = emsConfig.SSLPassword;
                    if (!String.IsNullOrEmpty(identity))
                    {
                        // An identity without a password throws, and the catch below turns that
                        // into a failure string, so no connection is attempted.
                        if (password == null)
                            throw (new Exception("Error: must specify -ssl_password if identity is set"));
                        store.SetSSLClientIdentity(identity);
                        store.SetSSLPassword(password.ToCharArray());
                    }

                    // Both entries reference the store filled above, which the SSL factory reads
                    // through these keys.
                    _sslParams.Add("TIBCO.EMS.ssl.store_type", EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE);
                    _sslParams.Add("TIBCO.EMS.ssl.store_info", store);
                }
                catch (Exception e)
                {
                    LogManagement.WriteLine("ERROR MSG: " + e.Message, LogLevel.ERROR, this.ToString());
                    LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    if (e is EMSException)
                    {
                        EMSException ex = (EMSException)e;
                        if (ex.LinkedException != null)
                        {
                            LogManagement.WriteLine("Linked Exception Error Msg: " + e.Message, LogLevel.ERROR, this.ToString());
                            LogManagement.WriteLine("##### Linked Exception:", LogLevel.ERROR, this.ToString());
                            LogManagement.WriteLine(ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                            LogManagement.WriteLine(ex.LinkedException.StackTrace, LogLevel.ERROR, this.ToString());
                        }
                    }

                    // An SSL setup failure returns its failure text at once and skips the
                    // connection attempt.
                    return "faild" + e.Message;
                }
            }

            TopicConnectionFactory factory;
            try
            {
                factory = null;

                LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:Provider URL:" + emsConfig.ProviderURL, LogLevel.INFO, this.ToString());
                LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:Destination name:" + emsConfig.DestinationName, LogLevel.INFO, this.ToString());
                LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, this.ToString());

                // Only the SSL branch passes the client ID; the plain factory is built from the
                // provider URL alone.
                if (emsConfig.UsedSSL)
                {
                    factory = new
                    TopicConnectionFactory(emsConfig.ProviderURL, emsConfig.ClientID, _sslParams);
                }
                else
                {
                    factory = new TopicConnectionFactory(emsConfig.ProviderURL);
                }
                // Creating a connection with the configured credentials is the whole test: it is
                // closed at once, never started, and no destination is used.
                factory.CreateTopicConnection(emsConfig.EMSUserName, emsConfig.EMSPassword).Close();
            }
            catch (Exception e)
            {
                // Connection errors are returned as text without being logged.
                return "failed" + e.Message;
            }

            return resultMesg;
        }

        /// <summary>
        /// test JMS connection with JNDI: the topic connection factory looked up as PublishJNDIEMSMessage does,
        /// then a connection with the EMS user
        /// </summary>
        public string TestJMSConnection4JNDI(EMSConfig emsConfig)
        {
            string resultMesg = "true";
            LogManagement.WriteLine("Enter TestJMSConnection4JNDI method, JNDI Context URL:" + emsConfig.JNDIContextURL, LogLevel.INFO, this.ToString());
            try
            {
                // The lookup reads its JNDI settings from emsConfig inside PublishJNDIEMSMessage,
                // so this test exercises the same factory path that class uses.
                TopicConnectionFactory factory = new PublishJNDIEMSMessage().GetJMSTopicConnectionFactory(emsConfig);
                // An empty or null user name connects without credentials; otherwise the EMS user
                // name and password are sent.
                TopicConnection connection = String.IsNullOrEmpty(emsConfig.EMSUserName) ? factory.CreateTopicConnection()
                    : factory.CreateTopicConnection(emsConfig.EMSUserName, emsConfig.EMSPassword);
                connection.Close();
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, this.ToString());
                // Any failure in the lookup or the connection, including a null factory, is logged
                // and returned as text.
                return "failed" + e.Message;
            }

            return resultMesg;
        }
    }

}
