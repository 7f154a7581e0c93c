/*
 * A Windows Forms test harness for EMS messaging with four buttons. The first button sets up SSL
 * through the static EMSSSL settings, connects to a fixed SSL server, and runs a
 * publish-then-receive loop on a topic, showing each message in a message box. The next two
 * restore an EMSConfig from inline XML, set the factory type and destination, and publish one text
 * message through PublishEmsMessageService: one over a queue, the other over a topic with JNDI and
 * SSL turned on. The last button shows the assembly version. Every setting is a literal value
 * inside its handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TIBCO.EMS;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management.Test
{
    public class JMSTest : Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnSendQueueMessage;
        private System.Windows.Forms.Button btnSendTopicOverSSL;
        private System.Windows.Forms.Button button2;

        public JMSTest()
        {
            InitializeComponent();
        }

        void button1_Click(object sender, EventArgs e)
        {
            {

                // Controls whether the SSL client tracer writes to standard error; it stays off
                // here.
                bool c_ssl = false;
                List<string> lsTestCerts = new List<string>();

                lsTestCerts.Add("C:\\emscerts7.1\\client_root.cert.pem");
                lsTestCerts.Add("C:\\emscerts7.1\\server_root.cert.pem");

                string targetHostname = "server";
                string identity = "C:\\emscerts7.1\\client_identity.p12";
                String identity_password = "password";

                string SSLServerURL = "ssl://127.0.0.1:7243";
                string username = "admin";
                string password = "admin";
                string topicName = "jms.ssl.alex";


                try
                {
                    EMSSSLFileStoreInfo store = new EMSSSLFileStoreInfo();
                    if (c_ssl)
                        EMSSSL.SetClientTracer(new StreamWriter(Console.OpenStandardError()));

                    int cnt = lsTestCerts.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        string theCert = (string)lsTestCerts[i];
                        store.SetSSLTrustedCertificate(theCert);
                    }

                    // Sets the host name that the server certificate is expected to carry; the
                    // value is a literal, so this branch always runs.
                    if (targetHostname != null)
                        EMSSSL.SetTargetHostName(targetHostname);


                    //identity of the client

                    if (identity != null)
                    {
                        // An identity without a password ends the whole process with exit code -1
                        // instead of showing an error.
                        if (identity_password == null)
                        {
                            Console.WriteLine("Error: must specify -ssl_password if identity is set");
                            Environment.Exit(-1);
                        }
                        store.SetSSLClientIdentity(identity);
                        store.SetSSLPassword(identity_password.ToCharArray());
                    }
                    // Registers the filled store with EMSSSL before the factory below is created,
                    // and that factory receives no SSL parameters of its own.
                    EMSSSL.SetCertificateStoreType(EMSSSLStoreType.EMSSSL_STORE_TYPE_FILE, store);

                }
                catch (Exception Exception)
                {
                    // A failure in SSL setup only shows its stack trace, and the connection
                    // attempt below still runs.
                    MessageBox.Show(Exception.StackTrace);
                }
                try
                {
                    TopicConnectionFactory factory = new TopicConnectionFactory(SSLServerURL);

                    TopicConnection connection = factory.CreateTopicConnection(username, password);
                    TopicSession session = connection.CreateTopicSession(false,
                                                                         SessionMode.AutoAcknowledge);
                    Topic testTopic = session.CreateTopic(topicName);

                    TopicPublisher topicPublisher = session.CreatePublisher(testTopic);
                    // The subscriber is created on the same topic before connection.Start and
                    // before the first publish, so it can receive what this publisher sends.
                    TopicSubscriber topicSubscriber = session.CreateSubscriber(testTopic);

                    connection.Start();

                    MapMessage msg = session.CreateMapMessage();
                    msg.SetStringProperty("field", System.String.Concat("SSL message", "11111"));

                    // Three rounds of publish, then a Receive call that waits for a message, then
                    // a one-second pause. Receive replaces msg, so rounds two and three republish
                    // the message just received.
                    for (int i = 0; i < 3; i++)
                    {
                        topicPublisher.Publish(msg);
                        System.Windows.Forms.MessageBox.Show(System.String.Concat("\nPublished message: ", msg));
                        msg = (MapMessage)topicSubscriber.Receive();
                        if (msg == null)
                            System.Windows.Forms.MessageBox.Show("\nCould not receive message");
                        else
                            MessageBox.Show(System.String.Concat("\nReceived message: ", msg));

                        try
                        {
                            Thread.Sleep(1000);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    connection.Close();
                }
                catch (EMSException ex)
                {
                    // Only EMSException is caught, and other exceptions leave the handler. The
                    // error goes to the console, while a linked exception, when present, is shown
                    // in message boxes.
                    Console.WriteLine("##### Exception:" + ex.Message);
                    Console.WriteLine(ex.StackTrace);
                    if (ex.LinkedException != null)
                    {
                        MessageBox.Show("##### Linked Exception error msg:" + ex.LinkedException.Message);
                        MessageBox.Show("##### Linked Exception:");
                        MessageBox.Show(ex.LinkedException.StackTrace);
                    }
                }
            }
        }

        void btnSendQueueMessage_Click(object sender, EventArgs e)
        {
            try
            {
                // The inline XML selects a plain provider URL with both JNDI and SSL turned off.
                string emsCfgInfo = "<?xml version=\"1.0\" encoding=\"utf-8\"?> <EMSConfig><ClientID>4573e561-7788-4afb-ab8e-f89932de4c68</ClientID><IsPersistent>False</IsPersistent><UsedJNDI>False</UsedJNDI><ProviderURL>tcp://192.168.80.253:7222</ProviderURL><EMSUserName>admin</EMSUserName><EMSPassword>admin</EMSPassword><UsedSSL>False</UsedSSL><IsVerifyTagetHostName>False</IsVerifyTagetHostName></EMSConfig> ";
                EMSConfig emsConfig = EMSConfig.RestoreEMSConfigByXML(emsCfgInfo, "");
                // The factory type and destination are set after the restore.
                emsConfig.ConnectFactoryType = "Queue";
                emsConfig.DestinationName = "queue.test.123";

                PublishEmsMessageService publishEmsMessageService = new PublishEmsMessageService(emsConfig);

                // The returned text is not shown; only exceptions reach the user, through the
                // message box below.
                string result = publishEmsMessageService.PublishJMSMessage("Test............");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        void btnSendTopicOverSSL_Click(object sender, EventArgs e)
        {
            try
            {
                // This XML turns on JNDI and SSL and carries the JNDI factory names, certificate
                // paths, identity and target host name that the publish service uses.
                string emsCfgInfo = "<ClientID>d6ca80f4-ad1c-4b77-8d1e-b30c16d6f6d4</ClientID><IsPersistent>False</IsPersistent><UsedJNDI>True</UsedJNDI><EMSUserName>admin</EMSUserName><EMSPassword>password</EMSPassword><JNDIContextFactory>com.tibco.tibjms.naming.TibjmsInitialContextFactory</JNDIContextFactory><JNDIContextURL>tibjmsnaming://192.168.80.196:7243</JNDIContextURL><JNDITopicConnectionFactory>SSLTopicConnectionFactory</JNDITopicConnectionFactory><JNDIQueueConnectionFactory>SSLQueueConnectionFactory</JNDIQueueConnectionFactory><JNDIUsername>admin</JNDIUsername><JNDIPassword>password</JNDIPassword><UsedSSL>True</UsedSSL><SSLCertsPath>C:\\EMS7.0-Alex-SSL\\chain\\client_alex-Chain.pem;C:\\EMS7.0-Alex-SSL\\chain\\client_root_alex-Chain.pem;C:\\EMS7.0-Alex-SSL\\chain\\server_alex-Chain.pem;C:\\EMS7.0-Alex-SSL\\chain\\server_root_alex-Chain.pem</SSLCertsPath><SSLIdentity>C:\\EMS7.0-Alex-SSL\\client_root_alex.p12</SSLIdentity><SSLPassword>password</SSLPassword><IsVerifyTagetHostName>True</IsVerifyTagetHostName><SSLTargetHostname>server_alex</SSLTargetHostname>";
                EMSConfig emsConfig = EMSConfig.RestoreEMSConfigByXML(emsCfgInfo, "");
                // Topic here, against Queue in the handler above; the destination is set the same
                // way.
                emsConfig.ConnectFactoryType = "Topic";
                emsConfig.DestinationName = "jndi.ssl.test";

                PublishEmsMessageService publishEmsMessageService = new PublishEmsMessageService(emsConfig);

                string result = publishEmsMessageService.PublishJMSMessage("Test............");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        void button2_Click(object sender, EventArgs e)
        {
            // Shows the version of the assembly that contains this form.
            MessageBox.Show(this.GetType().Assembly.GetName().Version.ToString());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, and only when it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.btnSendQueueMessage = new System.Windows.Forms.Button();
            this.btnSendTopicOverSSL = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(170, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Test JMS Connection";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnSendQueueMessage
            // 
            this.btnSendQueueMessage.Location = new System.Drawing.Point(12, 57);
            this.btnSendQueueMessage.Name = "btnSendQueueMessage";
            this.btnSendQueueMessage.Size = new System.Drawing.Size(170, 23);
            this.btnSendQueueMessage.TabIndex = 1;
            this.btnSendQueueMessage.Text = "Send Queue Message";
            this.btnSendQueueMessage.UseVisualStyleBackColor = true;
            this.btnSendQueueMessage.Click += new System.EventHandler(this.btnSendQueueMessage_Click);
            // 
            // btnSendTopicOverSSL
            // 
            this.btnSendTopicOverSSL.Location = new System.Drawing.Point(12, 105);
            this.btnSendTopicOverSSL.Name = "btnSendTopicOverSSL";
            this.btnSendTopicOverSSL.Size = new System.Drawing.Size(170, 23);
            this.btnSendTopicOverSSL.TabIndex = 2;
            this.btnSendTopicOverSSL.Text = "Send Topic Over SSL";
            this.btnSendTopicOverSSL.UseVisualStyleBackColor = true;
            this.btnSendTopicOverSSL.Click += new System.EventHandler(this.btnSendTopicOverSSL_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 153);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(170, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "View Assembly Version";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // JMSTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 296);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnSendTopicOverSSL);
            this.Controls.Add(this.btnSendQueueMessage);
            this.Controls.Add(this.button1);
            this.Name = "JMSTest";
            this.Text = "JMSTest";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
