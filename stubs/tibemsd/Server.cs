// Small replacement of the TIBCO EMS server, tibemsd (not the product). It listens on 127.0.0.1 (port 7222 by
// default; tibemsd.conf or "-listen port" change the ports or add more) and talks to the client library of
// stubs/TIBCO.EMS. Connections on ssl:// URLs are served WITHOUT encryption, like tcp:// ones.
// Topics deliver to the subscribers connected at the time; queues keep their messages until a receiver takes
// one. JNDI lookups (tibjmsnaming://host:port) answer from the configuration file's factories, topics and
// queues. Each message taken in is printed as one line: destination kind and name, properties, body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TIBCO.EMS.Wire;

namespace TIBCO.EMS.Server
{
    public class EmsServer
    {
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly Dictionary<string, string[]> names = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<BinaryWriter>> subscribers = new Dictionary<string, List<BinaryWriter>>();
        private readonly Dictionary<string, Queue<WireMessage>> queues = new Dictionary<string, Queue<WireMessage>>();
        private readonly TextWriter output;

        /// <summary>Every message taken in, in order.</summary>
        public readonly List<WireMessage> Received = new List<WireMessage>();

        /// <summary>A server with the names of the configuration file, on the given ports (0: a free one).</summary>
        public EmsServer(string configurationFile, TextWriter output, params int[] ports)
        {
            this.output = output;
            List<int> configuredPorts = new List<int>();
            foreach (string raw in File.ReadAllLines(configurationFile))
            {
                string[] words = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2)
                {
                    continue;
                }
                switch (words[0])
                {
                    case "listen": configuredPorts.Add(Int32.Parse(words[1])); break;
                    // factory <name> <topic|queue> [tcp|ssl|url]: a URL, or the scheme on the naming server
                    case "factory": names[words[1]] = new[] { words[2] == "topic" ? "TopicConnectionFactory" : "QueueConnectionFactory", words.Length > 3 ? words[3] : "tcp" }; break;
                    case "topic": names[words[1]] = new[] { "Topic", words[1] }; break;
                    case "queue": names[words[1]] = new[] { "Queue", words[1] }; break;
                }
            }
            foreach (int port in ports.Length > 0 ? ports : configuredPorts.DefaultIfEmpty(7222).ToArray())
            {
                listeners.Add(new TcpListener(IPAddress.Loopback, port));
            }
        }

        /// <summary>The port of the first listener, once started.</summary>
        public int Port { get { return ((IPEndPoint)listeners[0].LocalEndpoint).Port; } }

        public void Start()
        {
            foreach (TcpListener listener in listeners)
            {
                listener.Start();
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
        }

        public void Stop()
        {
            foreach (TcpListener listener in listeners)
            {
                listener.Stop();
            }
        }

        /// <summary>Takes the oldest message of a queue, waiting for one at most the given time; null when none came.</summary>
        public WireMessage Receive(string queue, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            lock (queues)
            {
                while (!queues.ContainsKey(queue) || queues[queue].Count == 0)
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(queues, left))
                    {
                        return null;
                    }
                }
                return queues[queue].Dequeue();
            }
        }

        private void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                BinaryReader reader = new BinaryReader(stream);
                BinaryWriter writer = new BinaryWriter(stream);
                try
                {
                    while (true)
                    {
                        string command = reader.ReadString();
                        switch (command)
                        {
                            // The three strings a client sends on connect are read and ignored, so
                            // every connection is answered Ok; tibemsd, unlike this stub, can
                            // refuse a connection with unknown credentials when its authorization
                            // is enabled.
                            case Commands.Connect:
                                reader.ReadString();
                                reader.ReadString();
                                reader.ReadString();
                                writer.Write(Commands.Ok);
                                break;
                            case Commands.Lookup:
                                string name = reader.ReadString();
                                if (names.ContainsKey(name))
                                {
                                    writer.Write(Commands.Ok);
                                    writer.Write(names[name][0]);
                                    writer.Write(names[name][1]);
                                }
                                else
                                {
                                    writer.Write("NOTFOUND");
                                }
                                break;
                            case Commands.Send:
                                Take(WireMessage.Read(reader));
                                writer.Write(Commands.Ok);
                                break;
                            case Commands.Subscribe:
                                string topic = reader.ReadString();
                                lock (subscribers)
                                {
                                    if (!subscribers.ContainsKey(topic))
                                    {
                                        subscribers[topic] = new List<BinaryWriter>();
                                    }
                                    subscribers[topic].Add(writer);
                                    writer.Write(Commands.Ok);
                                    writer.Flush();
                                }
                                break;
                            default:
                                writer.Write(Commands.Error);
                                writer.Write("Unknown command " + command);
                                break;
                        }
                        writer.Flush();
                    }
                }
                catch (IOException)
                {
                }
                finally
                {
                    lock (subscribers)
                    {
                        foreach (List<BinaryWriter> list in subscribers.Values)
                        {
                            list.Remove(writer);
                        }
                    }
                }
            }
        }

        private void Take(WireMessage message)
        {
            lock (Received)
            {
                Received.Add(message);
                output.WriteLine(message);
                output.Flush();
            }
            if (message.DestinationKind == "queue")
            {
                // Queued messages are held only in this process's memory and are lost when it
                // exits; tibemsd, unlike this stub, writes persistent messages to its store files.
                lock (queues)
                {
                    if (!queues.ContainsKey(message.DestinationName))
                    {
                        queues[message.DestinationName] = new Queue<WireMessage>();
                    }
                    queues[message.DestinationName].Enqueue(message);
                    Monitor.PulseAll(queues);
                }
                return;
            }
            lock (subscribers)
            {
                if (!subscribers.ContainsKey(message.DestinationName))
                {
                    return;
                }
                foreach (BinaryWriter subscriber in subscribers[message.DestinationName].ToList())
                {
                    try
                    {
                        subscriber.Write(Commands.Message);
                        message.Write(subscriber);
                        subscriber.Flush();
                    }
                    catch (IOException)
                    {
                        subscribers[message.DestinationName].Remove(subscriber);
                    }
                }
            }
        }

        public static void Main(string[] args)
        {
            string configuration = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tibemsd.conf");
            List<int> ports = new List<int>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-config")
                {
                    configuration = args[i + 1];
                }
                else if (args[i] == "-listen")
                {
                    ports.Add(Int32.Parse(args[i + 1]));
                }
            }
            EmsServer server = new EmsServer(configuration, Console.Out, ports.ToArray());
            server.Start();
            Console.WriteLine("tibemsd replacement listening on 127.0.0.1:" + String.Join(", ", server.listeners.Select(l => ((IPEndPoint)l.LocalEndpoint).Port)));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
