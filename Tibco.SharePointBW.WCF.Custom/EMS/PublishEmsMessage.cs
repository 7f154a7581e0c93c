/*
 * Sends one text message to a TIBCO EMS topic or queue over a direct connection, with no JNDI
 * lookup. PublishTopicMessage and SendQueueMessage each run under SharePoint elevated privileges.
 * Each gets a connection factory from the matching Get...ConnectionFactory method, opens a
 * connection and a non-transacted session, applies custom properties, sends, and then closes the
 * session and the connection. When the config asks for SSL, the factory methods first call
 * UseJmsSSL, which loads trust certificates, client identity and target host name into the static
 * EMSSSL settings before the factory is built. Send failures are logged and rethrown as plain
 * exceptions for the service layer to turn into a result string.
 */
using System;
using System.Collections.Generic;
using TIBCO.EMS;
using System.IO;
using Tibco.SharePointBW.WCF.Custom.Constants;


using Tibco.SharePointBW.Common;
using Microsoft.SharePoint;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    /// <summary>
    /// Overrides the factory and send methods of the abstract EMS publisher; SetMessageProperties
    /// and GetSSLTrustFileList are not declared here and come from the base type.
    /// </summary>
    public class PublishEmsMessage:AbstractPublishEmsMessage
    {
        
        /// <summary>
        /// Get the TopicConnectionFactory object for EMS Topic.
        /// </summary>
        /// <param name="emsConfig">The EMSConfig object.</param>
        /// <returns>Return the TopicConnectionFactory object.</returns>
        public override TopicConnectionFactory GetJMSTopicConnectionFactory(EMSConfig emsConfig)
        {
            LogManagement.WriteLine("Enter PublishEmsMessage-->GetJMSTopicConnectionFactory method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            TopicConnectionFactory tcf = null;

            // RunWithElevatedPrivileges runs the delegate synchronously under the application pool
            // identity, so tcf is assigned before the return below, and exceptions thrown inside
            // the delegate reach the caller.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                if (emsConfig != null && emsConfig.UsedSSL)
                {
                    LogManagement.WriteLine("Enter PublishEmsMessage-->GetJMSTopicConnectionFactory: it used SSL.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    // SSL settings live in static EMSSSL state, so they are applied before the
                    // factory is constructed; a failure inside UseJmsSSL is only logged, and the
                    // factory is still built.
                    UseJmsSSL(emsConfig);
                }
                tcf = new TopicConnectionFactory(emsConfig.ProviderURL);

            });
            LogManagement.WriteLine("Enter PublishEmsMessage-->GetJMSTopicConnectionFactory method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            return tcf;
        }
        
        /// <summary>
        /// Get the QueueConnectionFactory object for EMS Queue.
        /// </summary>
        /// <param name="emsConfig">The EMSConfig object.</param>
        /// <returns>Return the QueueConnectionFactory object.</returns>
        public override QueueConnectionFactory GetJMSQueueConnectionFactory(EMSConfig emsConfig)
        {
            LogManagement.WriteLine("Enter PublishEmsMessage-->GetJMSQueueConnectionFactory method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            QueueConnectionFactory factory = null;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                if (emsConfig != null && emsConfig.UsedSSL)
                {
                    LogManagement.WriteLine("Enter PublishEmsMessage-->GetJMSQueueConnectionFactory: it used SSL.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    UseJmsSSL(emsConfig);
                }
                // Only the provider URL configures the factory; credentials are supplied later,
                // when the connection is created.
                factory = new QueueConnectionFactory(emsConfig.ProviderURL);

            });

            LogManagement.WriteLine("Exit PublishEmsMessage-->GetJMSQueueConnectionFactory method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            return factory;
        }
        
        /// <summary>
        /// This method is used to publish Non-Jndi Topic Message.
        /// </summary>
        /// <param name="emsConfig">The EMSConfig object.</param>
        /// <param name="msg">The message.</param>
        /// <param name="properties">The Custom Properties.</param>
        public override void PublishTopicMessage(EMSConfig emsConfig, string msg, IDictionary<String, Object> properties)
        {
            LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            // All JMS work happens inside the elevated delegate, and the finally block releases
            // the session and connection whether the publish succeeds or throws.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                TopicConnectionFactory tcf = null;
                TopicConnection conn = null;
                TopicSession session = null;
                try
                {
                    // Only the URL, destination and user name are logged; the password is not.
                    LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:Provider URL:" + emsConfig.ProviderURL, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:Destination name:" + emsConfig.DestinationName, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine("Enter PublishEmsMessage-->publishTopicMessage:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    tcf = GetJMSTopicConnectionFactory(emsConfig);

                    string userName = emsConfig.EMSUserName;
                    string password = emsConfig.EMSPassword;
                    // A null, empty or whitespace-only user name opens an anonymous connection;
                    // otherwise the password is passed with the name even if it is null.
                    if (userName == null || userName.Trim().Length == 0)
                    {
                        conn = tcf.CreateTopicConnection();
                    }
                    else
                    {
                        conn = tcf.CreateTopicConnection(userName, password);
                    }
                    //Non-Jndi only
                    if (emsConfig.ClientID != null && !("".Equals(emsConfig.ClientID.Trim())))
                    {
                        // If the connection rejects the client ID, the error is logged and
                        // ignored, so the publish still goes ahead.
                        try
                        {
                            conn.ClientID = emsConfig.ClientID;
                        }
                        catch (Exception ex)
                        {
                            LogManagement.WriteLine("Set the Client ID to the TopicConnection for Non-JNDI connection and it throws exception:" + ex.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        }
                    }

                    // The session is non-transacted with AUTO_ACKNOWLEDGE, so the publish takes
                    // effect at once without a commit.
                    session = conn.CreateTopicSession(false, Session.AUTO_ACKNOWLEDGE);
                    Topic destination = session.CreateTopic(emsConfig.DestinationName);
                    TopicPublisher publisher = session.CreatePublisher(destination);

                    TextMessage textMsg = session.CreateTextMessage();
                    // Custom properties go onto the message before the body and before Publish,
                    // which sends the message immediately.
                    SetMessageProperties(textMsg, properties);
                    textMsg.Text = msg;
                    publisher.Publish(textMsg);
                }
                catch (Exception ex)
                {
                    LogManagement.WriteLine("Publish Non-JNDI Topic Message happended error:" + ex.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    // Only the message text survives in the new exception, which is why the stack
                    // trace is logged just above; PublishEmsMessageService catches it and returns
                    // a failure string.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    // The session closes before the connection; each null guard covers a failure
                    // that happens before that object was created.
                    if (session != null)
                    {
                        session.Close();
                    }
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            });

            LogManagement.WriteLine("Exit PublishEmsMessage-->publishTopicMessage method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);

        }
        
        /// <summary>
        /// This method is used to send Non-Jndi Queue Message.
        /// </summary>
        /// <param name="emsConfig">The EMSConfig object.</param>
        /// <param name="msg">The message.</param>
        /// <param name="properties">The Custom Properties.</param>
        public override void SendQueueMessage(EMSConfig emsConfig, string msg, IDictionary<String, Object> properties)
        {
            // Mirrors PublishTopicMessage step for step, using a queue sender in place of a topic
            // publisher.
            LogManagement.WriteLine("Enter PublishEmsMessage-->SendQueueMessage method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                QueueConnection conn = null;
                QueueSession queueSession = null;
                try
                {
                    QueueConnectionFactory queueFactory = null;
                    LogManagement.WriteLine("Enter publishQueueMessage-->SendQueueMessage:Provider URL:" + emsConfig.ProviderURL, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine("Enter publishQueueMessage-->SendQueueMessage:Destination name:" + emsConfig.DestinationName, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine("Enter publishQueueMessage-->SendQueueMessage:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    queueFactory = GetJMSQueueConnectionFactory(emsConfig);

                    string userName = emsConfig.EMSUserName;
                    string password = emsConfig.EMSPassword;

                    // Uses the same rule as the topic path: a blank user name connects
                    // anonymously, and otherwise the name and password are sent.
                    if (userName == null || userName.Trim().Length == 0)
                    {
                        conn = queueFactory.CreateQueueConnection();
                    }
                    else
                    {
                        conn = queueFactory.CreateQueueConnection(userName, password);
                    }

                    //Non-Jndi only
                    if (emsConfig.ClientID != null && !("".Equals(emsConfig.ClientID.Trim())))
                    {
                        try
                        {
                            conn.ClientID = emsConfig.ClientID;
                        }
                        catch (Exception ex)
                        {
                            LogManagement.WriteLine("Set the Client ID to the QueueConnection for Non-JNDI connection and it throws exception:" + ex.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                        }
                    }


                    // The session is non-transacted with AUTO_ACKNOWLEDGE, as on the topic path.
                    queueSession = conn.CreateQueueSession(false, Session.AUTO_ACKNOWLEDGE);
                    Queue destination = queueSession.CreateQueue(emsConfig.DestinationName);
                    QueueSender sender = queueSession.CreateSender(destination);

                    TextMessage textMsg = queueSession.CreateTextMessage();
                    SetMessageProperties(textMsg, properties);
                    textMsg.Text = msg;
                    // If Send throws, the finally block still closes the session and connection
                    // before the rethrown exception leaves the delegate.
                    sender.Send(textMsg);
                }
                catch (Exception ex)
                {
                    LogManagement.WriteLine("Publish Non-JNDI Queue Message happended error:" + ex.Message, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    throw new Exception(ex.Message);
                }
                finally
                {
                    if (queueSession != null)
                    {
                        queueSession.Close();
                    }
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            });
            LogManagement.WriteLine("Exit PublishEmsMessage-->SendQueueMessage method.", LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
        }

        /// <summary>
        /// This method is used to set the Client_extract_identity and Client_verify_identity certificates.
        /// </summary>
        /// <param name="emsConfig">The EMSConfig object.</param>
        private void UseJmsSSL(EMSConfig emsConfig)
        {
            LogManagement.WriteLine("Enter UseJmsSSL method", LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);

            Boolean authOnly = false;
            // Each path returned for the SSLCertsPath setting is added as a trusted certificate
            // below; an empty list adds none.
            List<string> trustedCertificates = this.GetSSLTrustFileList(emsConfig.SSLCertsPath); ;
            string sslHostName = emsConfig.SSLTargetHostname;
            string client_identity = emsConfig.SSLIdentity;
            string client_password = emsConfig.SSLPassword;

            try
            {
                if (authOnly)
                {
                    EMSSSL.SetClientTracer(new StreamWriter(Console.OpenStandardError()));
                }

                // A new file store info object is built on each call, and the trust, identity and
                // password settings all go into it before it is installed.
                EMSSSLFileStoreInfo ssli = new EMSSSLFileStoreInfo();
                int number = trustedCertificates.Count;
                for (int i = 0; i < number; i++)
                {
                    String trustedCert = trustedCertificates[i];
                    ssli.SetSSLTrustedCertificate(trustedCert);
                }

                // With an identity configured, the client presents that identity, unlocked by
                // SSLPassword; without one, an empty certificate and an empty password are set.
                if (!string.IsNullOrEmpty(client_identity))
                {
                    if (client_password == null)
                    {
                        LogManagement.WriteLine("Must specify -ssl_password if identity is set", LogLevel.ERROR, "JMS Management Tool");
                    }
                    ssli.SetSSLClientIdentity(client_identity);
                    ssli.SetSSLPassword(client_password.ToCharArray());
                }
                else
                {
                    ssli.SetSSLClientIdentity(new System.Security.Cryptography.X509Certificates.X509Certificate());
                    ssli.SetSSLPassword("".ToCharArray());
                }

                // Installs the file store through the static EMSSSL settings, which connection
                // factories created afterwards pick up.
                EMSSSL.SetCertificateStoreType(EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE, ssli);

                // A null, empty or whitespace-only host name sets the target host to empty text
                // instead of leaving the previous value.
                if (!string.IsNullOrEmpty(sslHostName) && sslHostName.Trim().Length > 0)
                {
                    EMSSSL.SetTargetHostName(sslHostName);
                }
                else
                {
                    EMSSSL.SetTargetHostName("");
                }
            }
            catch (Exception e)
            {
                // Errors here are logged, not rethrown, so the caller goes on to build the
                // factory; for an EMSException, the linked exception's stack trace is logged as
                // well.
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "JMS Management Tool");
                if (e is EMSException)
                {
                    EMSException e1 = (EMSException)e;
                    if (e1.LinkedException != null)
                    {
                        LogManagement.WriteLine("Linked Exception:" + e1.LinkedException.StackTrace, LogLevel.ERROR, "JMS Management Tool");
                    }
                }
            }
            LogManagement.WriteLine("Exit UseJmsSSL method", LogLevel.DEBUG, WCFConstants.WCFCUSTOMWFSERVICENAME);
        }
    }
}
