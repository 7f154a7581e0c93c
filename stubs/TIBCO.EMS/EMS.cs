// Small working replacement of the TIBCO EMS .NET client (not the product), with the types and members that the
// plug-in calls. A connection opens a TCP connection to the server its URL names (tcp://host:port or
// ssl://host:port) and fails with EMSException when none answers. ssl:// URLs connect WITHOUT encryption: the
// SSL settings handed to EMSSSL, EMSSSLFileStoreInfo and the factories are kept, not used.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using TIBCO.EMS.Wire;

namespace TIBCO.EMS
{
    public class EMSException : Exception
    {
        public EMSException(string message, Exception linkedException = null)
            : base(message, linkedException)
        {
            LinkedException = linkedException;
        }

        public Exception LinkedException { get; private set; }
    }

    public class NamingException : Exception
    {
        public NamingException(string message)
            : base(message)
        {
        }
    }

    public enum SessionMode
    {
        AutoAcknowledge = 1,
        ClientAcknowledge = 2,
        DupsOkAcknowledge = 3
    }

    public enum EMSSSLStoreType
    {
        EMSSSL_STORE_TYPE_FILE,
        EMSSSL_STORE_TYPE_SYSTEM
    }

    /// <summary>SSL settings of a file store: kept, as the replacement connects without encryption.</summary>
    public class EMSSSLFileStoreInfo
    {
        private readonly List<string> trustedCertificates = new List<string>();
        private object clientIdentity;
        private char[] password;

        public void SetSSLTrustedCertificate(string trustedCertificate)
        {
            trustedCertificates.Add(trustedCertificate);
        }

        public void SetSSLClientIdentity(string identity)
        {
            clientIdentity = identity;
        }

        public void SetSSLClientIdentity(X509Certificate identity)
        {
            clientIdentity = identity;
        }

        public void SetSSLPassword(char[] password)
        {
            this.password = password;
        }
    }

    /// <summary>Global SSL settings: kept, as the replacement connects without encryption.</summary>
    public class EMSSSL
    {
        private static TextWriter tracer;
        private static string targetHostName;
        private static EMSSSLStoreType storeType;
        private static object storeInfo;

        public static void SetClientTracer(StreamWriter writer)
        {
            tracer = writer;
        }

        public static void SetTargetHostName(string hostName)
        {
            targetHostName = hostName;
        }

        public static void SetCertificateStoreType(EMSSSLStoreType type, object info)
        {
            storeType = type;
            storeInfo = info;
        }
    }

    /// <summary>One request-and-answer TCP connection to the server.</summary>
    internal class ServerLink : IDisposable
    {
        private readonly TcpClient client;
        internal readonly BinaryReader Reader;
        internal readonly BinaryWriter Writer;

        internal ServerLink(string url)
        {
            Uri uri;
            // Only the first server of a comma-separated URL list is ever tried here, unlike the
            // EMS client, which takes such a list as fault-tolerant servers and moves on to the
            // next one when a server fails.
            if (String.IsNullOrEmpty(url) || !Uri.TryCreate(url.Split(',')[0].Trim(), UriKind.Absolute, out uri) || uri.Port <= 0)
            {
                throw new EMSException("Invalid server URL: " + url);
            }
            try
            {
                client = new TcpClient(uri.Host, uri.Port);
            }
            catch (SocketException e)
            {
                throw new EMSException("Failed to connect to the server at " + url, e);
            }
            NetworkStream stream = client.GetStream();
            Reader = new BinaryReader(stream);
            Writer = new BinaryWriter(stream);
        }

        /// <summary>Sends a command with its fields and reads the answer's first field; ERROR raises EMSException.</summary>
        internal string Request(string command, params string[] fields)
        {
            lock (this)
            {
                try
                {
                    Writer.Write(command);
                    foreach (string field in fields)
                    {
                        Writer.Write(field ?? "");
                    }
                    Writer.Flush();
                    string answer = Reader.ReadString();
                    if (answer == Commands.Error)
                    {
                        throw new EMSException(Reader.ReadString());
                    }
                    return answer;
                }
                catch (IOException e)
                {
                    throw new EMSException("The connection to the server was lost.", e);
                }
            }
        }

        internal void Send(WireMessage message)
        {
            lock (this)
            {
                Writer.Write(Commands.Send);
                message.Write(Writer);
                Writer.Flush();
                if (Reader.ReadString() != Commands.Ok)
                {
                    throw new EMSException(Reader.ReadString());
                }
            }
        }

        public void Dispose()
        {
            client.Close();
        }
    }

    public abstract class ConnectionFactory
    {
        private readonly string url;
        private readonly string clientId;
        private readonly Hashtable properties;
        private readonly EMSSSLFileStoreInfo certificateStore = new EMSSSLFileStoreInfo();

        protected ConnectionFactory(string serverUrl, string clientId, Hashtable properties)
        {
            url = serverUrl;
            this.clientId = clientId;
            this.properties = properties;
        }

        public object GetCertificateStore()
        {
            return properties != null && properties["TIBCO.EMS.ssl.store_info"] != null ? properties["TIBCO.EMS.ssl.store_info"] : certificateStore;
        }

        internal ServerLink Connect(string userName, string password)
        {
            ServerLink link = new ServerLink(url);
            try
            {
                link.Request(Commands.Connect, userName, password, clientId);
            }
            catch
            {
                link.Dispose();
                throw;
            }
            return link;
        }

        internal string Url { get { return url; } }
    }

    public class TopicConnectionFactory : ConnectionFactory
    {
        public TopicConnectionFactory(string serverUrl)
            : base(serverUrl, null, null)
        {
        }

        public TopicConnectionFactory(string serverUrl, string clientId, Hashtable properties)
            : base(serverUrl, clientId, properties)
        {
        }

        public TopicConnection CreateTopicConnection()
        {
            return CreateTopicConnection(null, null);
        }

        public TopicConnection CreateTopicConnection(string userName, string password)
        {
            return new TopicConnection(Connect(userName, password), Url);
        }
    }

    public class QueueConnectionFactory : ConnectionFactory
    {
        public QueueConnectionFactory(string serverUrl)
            : base(serverUrl, null, null)
        {
        }

        public QueueConnectionFactory(string serverUrl, string clientId, Hashtable properties)
            : base(serverUrl, clientId, properties)
        {
        }

        public QueueConnection CreateQueueConnection()
        {
            return CreateQueueConnection(null, null);
        }

        public QueueConnection CreateQueueConnection(string userName, string password)
        {
            return new QueueConnection(Connect(userName, password), Url);
        }
    }

    public class Connection
    {
        internal readonly ServerLink Link;
        internal readonly string Url;
        private string clientId;

        internal Connection(ServerLink link, string url)
        {
            Link = link;
            Url = url;
        }

        public string ClientID
        {
            get { return clientId; }
            set { clientId = value; }
        }

        /// <summary>
        /// Does nothing here, so a subscriber gets its topic's messages whether or not the
        /// connection was started, unlike the EMS client, which delivers nothing to consumers until
        /// Start is called.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Closes only this connection's own link, so subscribers, which hold links of their own,
        /// stay connected, unlike the EMS client, where closing a connection also closes its
        /// sessions and consumers.
        /// </summary>
        public void Close()
        {
            Link.Dispose();
        }
    }

    public class TopicConnection : Connection
    {
        internal TopicConnection(ServerLink link, string url)
            : base(link, url)
        {
        }

        /// <summary>
        /// Both arguments are ignored, so no session here is transacted or tracks acknowledgements,
        /// unlike the EMS client, which honours the transacted flag and the acknowledge mode.
        /// </summary>
        public TopicSession CreateTopicSession(bool transacted, int acknowledgeMode)
        {
            return new TopicSession(this);
        }

        public TopicSession CreateTopicSession(bool transacted, SessionMode acknowledgeMode)
        {
            return new TopicSession(this);
        }
    }

    public class QueueConnection : Connection
    {
        internal QueueConnection(ServerLink link, string url)
            : base(link, url)
        {
        }

        /// <summary>
        /// As with topic sessions, the transacted flag and the acknowledge mode are ignored here,
        /// unlike the EMS client.
        /// </summary>
        public QueueSession CreateQueueSession(bool transacted, int acknowledgeMode)
        {
            return new QueueSession(this);
        }
    }

    public class Session
    {
        public const int AUTO_ACKNOWLEDGE = 1;

        internal readonly Connection Connection;

        internal Session(Connection connection)
        {
            Connection = connection;
        }

        public TextMessage CreateTextMessage()
        {
            return new TextMessage();
        }

        public MapMessage CreateMapMessage()
        {
            return new MapMessage();
        }

        /// <summary>
        /// Does nothing here, unlike the EMS client, where closing a session also closes the
        /// publishers, senders and subscribers made from it.
        /// </summary>
        public void Close()
        {
        }
    }

    public class TopicSession : Session
    {
        internal TopicSession(TopicConnection connection)
            : base(connection)
        {
        }

        public Topic CreateTopic(string topicName)
        {
            return new Topic(topicName);
        }

        public TopicPublisher CreatePublisher(Topic topic)
        {
            return new TopicPublisher(Connection, topic);
        }

        public TopicSubscriber CreateSubscriber(Topic topic)
        {
            return new TopicSubscriber(Connection, topic);
        }
    }

    public class QueueSession : Session
    {
        internal QueueSession(QueueConnection connection)
            : base(connection)
        {
        }

        public Queue CreateQueue(string queueName)
        {
            return new Queue(queueName);
        }

        public QueueSender CreateSender(Queue queue)
        {
            return new QueueSender(Connection, queue);
        }
    }

    public abstract class Destination
    {
        internal readonly string Name;

        protected Destination(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Topic : Destination
    {
        public Topic(string topicName)
            : base(topicName)
        {
        }
    }

    public class Queue : Destination
    {
        public Queue(string queueName)
            : base(queueName)
        {
        }
    }

    public class Message
    {
        internal readonly List<KeyValuePair<string, object>> Properties = new List<KeyValuePair<string, object>>();

        private void SetProperty(string name, object value)
        {
            Properties.RemoveAll(p => p.Key == name);
            Properties.Add(new KeyValuePair<string, object>(name, value));
        }

        public void SetStringProperty(string name, string value) { SetProperty(name, value); }
        public void SetBooleanProperty(string name, bool value) { SetProperty(name, value); }
        public void SetIntProperty(string name, int value) { SetProperty(name, value); }
        public void SetLongProperty(string name, long value) { SetProperty(name, value); }
        public void SetFloatProperty(string name, float value) { SetProperty(name, value); }
        public void SetDoubleProperty(string name, double value) { SetProperty(name, value); }

        internal virtual string Body { get { return ""; } set { } }
        internal virtual string MessageType { get { return "text"; } }

        internal WireMessage ToWire(string kind, Destination destination)
        {
            WireMessage wire = new WireMessage { DestinationKind = kind, DestinationName = destination.Name, MessageType = MessageType, Body = Body };
            wire.Properties.AddRange(Properties);
            return wire;
        }

        internal static Message FromWire(WireMessage wire)
        {
            Message message = wire.MessageType == "map" ? (Message)new MapMessage() : new TextMessage();
            message.Body = wire.Body;
            message.Properties.AddRange(wire.Properties);
            return message;
        }

        public override string ToString()
        {
            List<string> properties = Properties.ConvertAll(p => p.Key + "=" + p.Value);
            return GetType().Name + ": {" + String.Join(", ", properties.ToArray()) + "} " + Body;
        }
    }

    public class TextMessage : Message
    {
        public string Text { get; set; }

        internal override string Body { get { return Text; } set { Text = value; } }
    }

    /// <summary>
    /// Keeps no map fields: the body it sends is always empty and a received body is dropped, so
    /// only its properties travel, unlike the EMS map message, which carries its name-value pairs.
    /// </summary>
    public class MapMessage : Message
    {
        internal override string MessageType { get { return "map"; } }
    }

    public class TopicPublisher
    {
        private readonly Connection connection;
        private readonly Topic topic;

        internal TopicPublisher(Connection connection, Topic topic)
        {
            this.connection = connection;
            this.topic = topic;
        }

        public void Publish(Message message)
        {
            connection.Link.Send(message.ToWire("topic", topic));
        }
    }

    public class QueueSender
    {
        private readonly Connection connection;
        private readonly Queue queue;

        internal QueueSender(Connection connection, Queue queue)
        {
            this.connection = connection;
            this.queue = queue;
        }

        public void Send(Message message)
        {
            connection.Link.Send(message.ToWire("queue", queue));
        }
    }

    /// <summary>Subscribes on a connection of its own, on which the server delivers the topic's messages.</summary>
    public class TopicSubscriber
    {
        private readonly ServerLink link;

        internal TopicSubscriber(Connection connection, Topic topic)
        {
            link = new ServerLink(connection.Url);
            link.Request(Commands.Subscribe, topic.Name);
        }

        public Message Receive()
        {
            try
            {
                if (link.Reader.ReadString() != Commands.Message)
                {
                    return null;
                }
                return Message.FromWire(WireMessage.Read(link.Reader));
            }
            catch (IOException)
            {
                return null;
            }
        }
    }

    /// <summary>JNDI lookups against the server that TIBCO.EMS.provider.url names (tibjmsnaming://host:port).</summary>
    public class LookupContext
    {
        private readonly Hashtable environment;

        public LookupContext(Hashtable environment)
        {
            this.environment = environment;
        }

        /// <summary>A connection factory, topic or queue of the server's configuration; NamingException when unknown.</summary>
        public object Lookup(string name)
        {
            string providerUrl = (string)environment["TIBCO.EMS.provider.url"];
            Uri uri = new Uri(providerUrl.Split(',')[0].Trim());
            string kind, value;
            try
            {
                using (ServerLink link = new ServerLink("tcp://" + uri.Host + ":" + uri.Port))
                {
                    link.Request(Commands.Connect, (string)environment["TIBCO.EMS.security.principal"], (string)environment["TIBCO.EMS.security.credentials"], null);
                    if (link.Request(Commands.Lookup, name) != Commands.Ok)
                    {
                        throw new NamingException("Name not found: " + name);
                    }
                    kind = link.Reader.ReadString();
                    value = link.Reader.ReadString();
                }
            }
            catch (EMSException e)
            {
                throw new NamingException("Failed to connect to the naming server at " + providerUrl + ": " + e.Message);
            }
            // a factory without a URL of its own is on the naming server, by the scheme it names
            if (!value.Contains("://") && (kind.EndsWith("ConnectionFactory")))
            {
                value = value + "://" + uri.Host + ":" + uri.Port;
            }
            switch (kind)
            {
                case "TopicConnectionFactory": return new TopicConnectionFactory(value);
                case "QueueConnectionFactory": return new QueueConnectionFactory(value);
                case "Topic": return new Topic(value);
                default: return new Queue(value);
            }
        }
    }
}
