/*
 * Sends text messages to TIBCO EMS topics and queues by resolving connection factories and
 * destinations through a JNDI lookup context rather than connecting to a server URL directly.
 * PublishTopicMessage and SendQueueMessage each get a factory from GetJMSTopicConnectionFactory or
 * GetJMSQueueConnectionFactory, open a connection and a non-transacted session, then build another
 * LookupContext to find the named destination. If that lookup raises NamingException, they create
 * the destination dynamically instead. GetLookupContext turns the EMSConfig into the JNDI
 * environment table, and when UsedSSL is set both it and SetSSLParameter4SSLFactory load
 * certificate files into an EMSSSLFileStoreInfo. All EMS work runs inside
 * SPSecurity.RunWithElevatedPrivileges, and failures are logged and rethrown as plain Exception
 * objects carrying only the message.
 */
using Microsoft.SharePoint;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Tibco.SharePointBW.Common;
using TIBCO.EMS;

namespace Tibco.SharePointBW.WCF.Custom.EMS
{
    public class PublishJNDIEMSMessage : AbstractPublishEmsMessage
    {
        /// <summary>
        /// Returns the topic connection factory bound in JNDI under JNDITopicConnectionFactory,
        /// with that factory's SSL store filled in when UsedSSL is set. The work runs in an
        /// elevated delegate that writes to the captured topicFactory variable.
        /// RunWithElevatedPrivileges invokes the delegate before returning, so the variable is set
        /// by the time it is returned, and exceptions thrown inside the delegate reach the caller.
        /// </summary>
        public override TopicConnectionFactory GetJMSTopicConnectionFactory(EMSConfig emsConfig)
        {
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->GetJMSTopicConnectionFactory:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, "TIBCO Custom WCF");

            TopicConnectionFactory topicFactory = null;
            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                if (emsConfig == null)
                {
                    LogManagement.WriteLine("The EMSConfig can't be null.", LogLevel.ERROR, "TIBCO Custom WCF");
                    return;
                }
                LookupContext lc = null;
                try
                {
                    // A fresh lookup context is built on every call from the EMSConfig; with
                    // UsedSSL it also carries the file-based SSL store for the JNDI connection
                    // itself.
                    lc = GetLookupContext(emsConfig);
                }
                catch (Exception e)
                {
                    LogManagement.WriteLine("Creating JNDI Lookup Context throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    // The rethrown Exception keeps only the message; the stack trace survives only
                    // in the log line above.
                    throw new Exception(e.Message);
                }

                try
                {
                    // The cast assumes the JNDI name is bound to a topic factory; any other
                    // binding throws InvalidCastException, which this catch logs and rethrows just
                    // like a lookup failure.
                    topicFactory = (TopicConnectionFactory)lc.Lookup(emsConfig.JNDITopicConnectionFactory);
                }
                catch (Exception e)
                {
                    LogManagement.WriteLine("**EMSException occurred while looking up JNDI Topic Connection factory", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("Look up JNDI Topic Connection Factory throws excpetion:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("The stack trace is as below:" + e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    throw new Exception(e.Message);
                }

                // The factory's own certificate store is filled with identity, password and
                // trusted certificates before any connection is created from it.
                if (emsConfig.UsedSSL)
                {
                    try
                    {
                        LogManagement.WriteLine("Try to set identity password for Jndi connection factory.", LogLevel.DEBUG, "TIBCO Custom WCF");
                        // The cast requires the factory's store to be an EMSSSLFileStoreInfo; any
                        // other store type throws and is rethrown by the catch below.
                        EMSSSLFileStoreInfo emsSSLFileStoreInfo = (EMSSSLFileStoreInfo)topicFactory.GetCertificateStore();
                        SetSSLParameter4SSLFactory(emsConfig, emsSSLFileStoreInfo);
                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine("Exception was thrown when set identity password for Jndi connection factory" + e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                        throw new Exception(e.Message);
                    }
                }
            });

            LogManagement.WriteLine("Exit PublishJNDIEMSMessage-->GetJMSTopicConnectionFactory:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, "TIBCO Custom WCF");
            return topicFactory;
        }

        /// <summary>
        /// Queue counterpart of GetJMSTopicConnectionFactory with the same steps and error
        /// handling, but it looks up JNDIQueueConnectionFactory and returns a
        /// QueueConnectionFactory.
        /// </summary>
        public override QueueConnectionFactory GetJMSQueueConnectionFactory(EMSConfig emsConfig)
        {
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->GetJMSQueueConnectionFactory method.", LogLevel.INFO, "TIBCO Custom WCF");

            QueueConnectionFactory queueFactory = null;
            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                if (emsConfig == null)
                {
                    LogManagement.WriteLine("The EMSConfig can't be null.", LogLevel.ERROR, "TIBCO Custom WCF");
                    return;
                }
                LookupContext lc = null;
                try
                {
                    lc = GetLookupContext(emsConfig);
                }
                catch (Exception e)
                {
                    LogManagement.WriteLine("Creating JNDI Lookup Context throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    throw new Exception(e.Message);
                }

                try
                {
                    // A name bound to something other than a queue factory fails this cast and is
                    // handled like a lookup failure.
                    queueFactory = (QueueConnectionFactory)lc.Lookup(emsConfig.JNDIQueueConnectionFactory);
                }
                catch (Exception e)
                {
                    LogManagement.WriteLine("**EMSException occurred while looking up JNDI Queue Connection factory", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("Look up JNDI Queue Connection Factory throws excpetion:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("The stack trace is as below:" + e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    throw new Exception(e.Message);
                }

                // As on the topic path, the SSL settings are applied to the store of the factory
                // that JNDI returned.
                if (emsConfig.UsedSSL)
                {
                    try
                    {
                        LogManagement.WriteLine("Try to set identity password for Jndi connection factory.", LogLevel.DEBUG, "TIBCO Custom WCF");
                        EMSSSLFileStoreInfo emsSSLFileStoreInfo = (EMSSSLFileStoreInfo)queueFactory.GetCertificateStore();
                        SetSSLParameter4SSLFactory(emsConfig, emsSSLFileStoreInfo);
                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine("Exception was thrown when set identity password for Jndi connection factory" + e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                        throw new Exception(e.Message);
                    }
                }
            });

            LogManagement.WriteLine("Exit PublishJNDIEMSMessage-->GetJMSQueueConnectionFactory method.", LogLevel.INFO, "TIBCO Custom WCF");
            return queueFactory;
        }

        /// <summary>
        /// Builds the JNDI environment Hashtable from EMSConfig and wraps it in a LookupContext.
        /// The provider URL is always added, the credentials only when a JNDI user name exists, and
        /// the password only alongside it. A password with a null user name is therefore dropped.
        /// Hashtable.Add throws ArgumentException on a duplicate key, and on every path here each
        /// key is added at most once.
        /// </summary>
        private LookupContext GetLookupContext(EMSConfig emsConfig)
        {
            Hashtable environment = new Hashtable();
            string username = emsConfig.JNDIUsername;
            string password = emsConfig.JNDIPassword;
            environment.Add("TIBCO.EMS.provider.url", emsConfig.JNDIContextURL);
            if (username != null)
            {
                environment.Add("TIBCO.EMS.security.principal", username);

                if (password != null)
                    environment.Add("TIBCO.EMS.security.credentials", password);
            }

            //SSL setting start
            if (emsConfig.UsedSSL)
            {
                LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->publishTopicMessage: it use SSL.", LogLevel.INFO, "TIBCO Custom WCF");

                // Every file returned by GetSSLTrustFileList for SSLCertsPath is registered as a
                // trusted certificate, in list order.
                EMSSSLFileStoreInfo emsSSLFileStoreInfo = new EMSSSLFileStoreInfo();
                List<string> sslTrustList = GetSSLTrustFileList(emsConfig.SSLCertsPath);
                for (int i = 0, length = sslTrustList.Count; i < length; i++)
                {
                    string cert = sslTrustList[i];
                    emsSSLFileStoreInfo.SetSSLTrustedCertificate(cert);
                }
                // When an SSLIdentity is given, the password is set whenever it is non-null, so an
                // empty string is still passed through. Without an identity, an empty
                // X509Certificate and an empty password are set instead.
                if (!string.IsNullOrEmpty(emsConfig.SSLIdentity))
                {
                    emsSSLFileStoreInfo.SetSSLClientIdentity(emsConfig.SSLIdentity);
                    if (emsConfig.SSLPassword != null)
                    {
                        string sslPassword = emsConfig.SSLPassword;
                        emsSSLFileStoreInfo.SetSSLPassword(sslPassword.ToCharArray());
                    }
                }
                else
                {
                    emsSSLFileStoreInfo.SetSSLClientIdentity(new System.Security.Cryptography.X509Certificates.X509Certificate());
                    emsSSLFileStoreInfo.SetSSLPassword("".ToCharArray());
                }

                // These naming keys make the JNDI lookup connection itself use SSL with the file
                // store built above.
                environment.Add("TIBCO.EMS.naming.ssl_store_info", emsSSLFileStoreInfo);
                environment.Add("TIBCO.EMS.naming.ssl_store_type", EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE);
                environment.Add("TIBCO.EMS.naming.security_protocol", "ssl");
                // A null or whitespace-only SSLTargetHostname, for example "  " whose Trim() has
                // length 0, is stored as an empty string rather than left out, so this key is
                // always present when SSL is on.
                if (emsConfig.SSLTargetHostname != null && emsConfig.SSLTargetHostname.Trim().Length > 0)
                {
                    environment.Add("TIBCO.EMS.naming.ssl_target_host_name", emsConfig.SSLTargetHostname);
                }
                else
                {
                    environment.Add("TIBCO.EMS.naming.ssl_target_host_name", "");
                }
                // The file store type is also registered through the static EMSSSL class, in
                // addition to the entries in the environment table.
                EMSSSL.SetCertificateStoreType(EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE, emsSSLFileStoreInfo);
            }
            //SSLsetting end

            LookupContext lc = new LookupContext(environment);

            return lc;
        }

        /// <summary>
        /// Fills the store taken from a JNDI-resolved factory. Unlike GetLookupContext, it skips
        /// the identity when SSLIdentity is empty and skips the password when SSLPassword is null
        /// or empty, leaving whatever the store already held. It sets no placeholder identity.
        /// Trusted certificates from SSLCertsPath are added after the identity and password, and
        /// then the file store type is registered through EMSSSL.
        /// </summary>
        private void SetSSLParameter4SSLFactory(EMSConfig emsConfig, EMSSSLFileStoreInfo emsSSLFileStoreInfo)
        {
            if (!string.IsNullOrEmpty(emsConfig.SSLIdentity))
            {
                emsSSLFileStoreInfo.SetSSLClientIdentity(emsConfig.SSLIdentity);
            }
            if (!string.IsNullOrEmpty(emsConfig.SSLPassword))
            {
                string sslPassword = emsConfig.SSLPassword;
                emsSSLFileStoreInfo.SetSSLPassword(sslPassword.ToCharArray());
            }

            List<string> sslTrustList = GetSSLTrustFileList(emsConfig.SSLCertsPath);
            for (int i = 0, length = sslTrustList.Count; i < length; i++)
            {
                string cert = sslTrustList[i];
                emsSSLFileStoreInfo.SetSSLTrustedCertificate(cert);
            }
            EMSSSL.SetCertificateStoreType(EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE, emsSSLFileStoreInfo);
        }

        /// <summary>
        /// Publishes msg as a TextMessage to the topic named by DestinationName. The steps run in
        /// this order: get the factory, open a connection with or without credentials, set ClientID
        /// if one is given, build a lookup context, open a session, resolve or create the topic,
        /// then publish. The session and connection are closed in finally whatever the outcome.
        /// </summary>
        public override void PublishTopicMessage(EMSConfig emsConfig, String msg, IDictionary<string, object> properties)
        {
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->publishTopicMessage method.", LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->publishTopicMessage:Provider URL:" + emsConfig.ProviderURL, LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->publishTopicMessage:Destination name:" + emsConfig.DestinationName, LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->publishTopicMessage:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, "TIBCO Custom WCF");

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                //SPContext.Current cannot get value here, because this thread need to set admin privilege.
                TopicConnectionFactory topicFactory = GetJMSTopicConnectionFactory(emsConfig);

                // These are declared before the try so that finally can close whatever was opened.
                // The factory call above sits outside this try, so its exceptions leave without
                // the publish-failure logging below.
                TopicConnection topicConnection = null;
                TopicSession topicSession = null;
                try
                {
                    string userName = emsConfig.EMSUserName;
                    string password = emsConfig.EMSPassword;
                    // A null, empty or whitespace-only EMSUserName, for example "  ", selects the
                    // no-argument overload, so the connection opens without credentials and
                    // EMSPassword is ignored.
                    if (userName != null && userName.Trim().Length > 0)
                    {
                        topicConnection = topicFactory.CreateTopicConnection(userName, password);
                    }
                    else
                    {
                        topicConnection = topicFactory.CreateTopicConnection();
                    }

                    // ClientID is applied only when it has non-blank text; if setting it throws,
                    // the error is logged and publishing carries on without it.
                    if (emsConfig.ClientID != null && !("".Equals(emsConfig.ClientID.Trim())))
                    {
                        try
                        {
                            topicConnection.ClientID = emsConfig.ClientID;
                        }
                        catch (Exception e)
                        {
                            LogManagement.WriteLine("Set the Client ID to the TopicConnection for JNDI connection and it throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                        }
                    }

                    LookupContext lc = null;
                    try
                    {
                        // This lookup context is separate from the one built inside
                        // GetJMSTopicConnectionFactory and is used only to resolve the
                        // destination.
                        lc = GetLookupContext(emsConfig);

                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine("Creating JNDI Lookup Context throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                        throw new Exception(e.Message);
                    }

                    // The session is non-transacted with AUTO_ACKNOWLEDGE, so the publish takes
                    // effect without any commit.
                    topicSession = topicConnection.CreateTopicSession(false, Session.AUTO_ACKNOWLEDGE);
                    Topic topic = null;
                    try
                    {
                        // Only NamingException is treated as "not bound" and leads to the
                        // dynamic-topic fallback. Any other failure, such as a name bound to a
                        // non-topic object failing the cast, goes to the outer catch.
                        topic = (Topic)lc.Lookup(emsConfig.DestinationName);
                        LogManagement.WriteLine("OK - successfully did lookup topic:" + emsConfig.DestinationName + "'", LogLevel.INFO, "TIBCO Custom WCF");
                    }
                    catch (NamingException)
                    {
                        LogManagement.WriteLine("The program can't get the static topic: '" + emsConfig.DestinationName + "' from the JMS server.", LogLevel.WARNING, "TIBCO Custom WCF");
                        LogManagement.WriteLine("Please double confirm whether the static topic:'" + emsConfig.DestinationName + "' was created in the JMS server.", LogLevel.WARNING, "TIBCO Custom WCF");
                    }

                    // Fallback example: if DestinationName "orders" is not bound in JNDI, the
                    // lookup raises NamingException and topic stays null. CreateTopic("orders")
                    // then supplies the destination.
                    if (topic == null)
                    {
                        try
                        {
                            LogManagement.WriteLine("The static topic name:'" + emsConfig.DestinationName + "' can't be found in the JMS server, so the program will create a dynamic topic:" + emsConfig.DestinationName, LogLevel.INFO, "TIBCO Custom WCF");
                            topic = topicSession.CreateTopic(emsConfig.DestinationName);

                        }
                        catch (Exception e)
                        {
                            LogManagement.WriteLine("Create dynamic topic throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                            LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                            throw new Exception(e.Message);
                        }
                    }

                    TopicPublisher publisher = topicSession.CreatePublisher(topic);

                    TextMessage emsMessage = topicSession.CreateTextMessage();
                    // Properties are applied through the base class's SetMessageProperties before
                    // the body text is set, and then the message is published once.
                    SetMessageProperties(emsMessage, properties);
                    emsMessage.Text = msg;
                    publisher.Publish(emsMessage);
                }
                catch (Exception e)
                {

                    // Every failure inside the try lands here, including those the inner handlers
                    // already logged and rethrew, so such errors appear in the log twice.
                    LogManagement.WriteLine("**EMSException occurred while creating topic connection", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("  Most likely the server is not running, the exception trace follows:", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("Publish JNDI Topic Message happended error:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    throw new Exception(e.Message);
                }
                finally
                {
                    // The session is closed before its connection. Each null check covers a
                    // failure that happened before that object was created.
                    if (topicSession != null)
                    {
                        topicSession.Close();
                    }
                    if (topicConnection != null)
                    {
                        topicConnection.Close();
                    }
                }
            });
            LogManagement.WriteLine("Exit PublishJNDIEMSMessage-->publishTopicMessage method.", LogLevel.INFO, "TIBCO Custom WCF");
        }

        /// <summary>
        /// Queue counterpart of PublishTopicMessage, with the same credential, ClientID, fallback
        /// and cleanup rules. Here the session is opened before the lookup context is built, and
        /// the message goes out through a QueueSender.
        /// </summary>
        public override void SendQueueMessage(EMSConfig emsConfig, String msg, IDictionary<string, object> properties)
        {
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->SendQueueMessage method.", LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->SendQueueMessage:Provider URL:" + emsConfig.ProviderURL, LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->SendQueueMessage:Destination name:" + emsConfig.DestinationName, LogLevel.INFO, "TIBCO Custom WCF");
            LogManagement.WriteLine("Enter PublishJNDIEMSMessage-->SendQueueMessage:EMS user name:" + emsConfig.EMSUserName, LogLevel.INFO, "TIBCO Custom WCF");

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                //SPContext.Current cannot get value here, because this thread need to set admin privilege.
                QueueConnectionFactory queueFactory = GetJMSQueueConnectionFactory(emsConfig);

                QueueConnection queueConnection = null;
                QueueSession queueSession = null;

                try
                {
                    string userName = emsConfig.EMSUserName;
                    string password = emsConfig.EMSPassword;

                    if (userName != null && userName.Trim().Length > 0)
                    {
                        queueConnection = queueFactory.CreateQueueConnection(userName, password);
                    }
                    else
                    {
                        queueConnection = queueFactory.CreateQueueConnection();
                    }

                    if (emsConfig.ClientID != null && !("".Equals(emsConfig.ClientID.Trim())))
                    {
                        try
                        {
                            queueConnection.ClientID = emsConfig.ClientID;
                        }
                        catch (Exception e)
                        {
                            LogManagement.WriteLine("Set the Client ID to the QueueConnection for JNDI connection and it throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                        }
                    }

                    // Because the session is opened before the lookup context here, a failure
                    // while building the context still leaves a session for finally to close.
                    queueSession = queueConnection.CreateQueueSession(false, Session.AUTO_ACKNOWLEDGE);

                    LookupContext lc = null;
                    try
                    {
                        lc = GetLookupContext(emsConfig);

                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine("Creating JNDI Lookup Context throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                        throw new Exception(e.Message);
                    }

                    TIBCO.EMS.Queue queue = null;
                    try
                    {
                        // As with topics, only NamingException triggers the dynamic-queue fallback
                        // below; a failed cast goes to the outer catch.
                        queue = (TIBCO.EMS.Queue)lc.Lookup(emsConfig.DestinationName);
                        LogManagement.WriteLine("OK - successfully did lookup Queue" + emsConfig.DestinationName + "'", LogLevel.INFO, "TIBCO Custom WCF");

                    }
                    catch (NamingException)
                    {
                        LogManagement.WriteLine("The program can't get the static Queue: '" + emsConfig.DestinationName + "' from the JMS server.", LogLevel.WARNING, "TIBCO Custom WCF");
                        LogManagement.WriteLine("Please double confirm whether the static Queue:'" + emsConfig.DestinationName + "' was created in the JMS server.", LogLevel.WARNING, "TIBCO Custom WCF");
                    }

                    if (queue == null)
                    {
                        try
                        {
                            LogManagement.WriteLine("The static queue name:'" + emsConfig.DestinationName + "' can't be found in the JMS server, so the program will create a dynamic queue:" + emsConfig.DestinationName, LogLevel.INFO, "TIBCO Custom WCF");
                            queue = queueSession.CreateQueue(emsConfig.DestinationName);
                        }
                        catch (Exception e)
                        {
                            LogManagement.WriteLine("Create dynamic queue throws exception:" + e.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                            LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                            throw new Exception(e.Message);
                        }
                    }

                    QueueSender sender = queueSession.CreateSender(queue);

                    TextMessage emsMessage = queueSession.CreateTextMessage();
                    SetMessageProperties(emsMessage, properties);
                    emsMessage.Text = msg;
                    sender.Send(emsMessage);
                }
                catch (Exception ex)
                {
                    // Inner handlers' rethrown exceptions are caught here as well and logged again
                    // before being rethrown.
                    LogManagement.WriteLine("**EMSException occurred while creating queue connection", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("  Most likely the server is not running, the exception trace follows:", LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine("Publish JNDI queue Message happended error:" + ex.Message, LogLevel.ERROR, "TIBCO Custom WCF");
                    LogManagement.WriteLine(ex.StackTrace, LogLevel.ERROR, "TIBCO Custom WCF");
                    throw new Exception(ex.Message);
                }
                finally
                {
                    if (queueSession != null)
                    {
                        queueSession.Close();
                    }
                    if (queueConnection != null)
                    {
                        queueConnection.Close();
                    }
                }


            });
            LogManagement.WriteLine("Exit PublishJNDIEMSMessage-->SendQueueMessage method.", LogLevel.INFO, "TIBCO Custom WCF");
        }
    }
}
