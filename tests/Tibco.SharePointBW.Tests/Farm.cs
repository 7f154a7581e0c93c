/*
 * Gives each test an isolated copy of the sample SharePoint farm and a log folder under the temp
 * directory. FarmTest does this through SP_FARM, SP_USER and the static log path. EmsTest adds an
 * in-process EMS server on a free port and helpers that build EMS settings pointing at it. Because
 * these are process-wide environment variables and a static field, parallel test runs are disabled
 * for the assembly. Dispose undoes the environment changes and deletes the folder.
 */
using System;
using System.IO;
using Tibco.SharePointBW.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tibco.SharePointBW.Tests
{
    /// <summary>Each test gets its own copy of the sample farm (SP_FARM) and its own log folder.</summary>
    public abstract class FarmTest : IDisposable
    {
        public const string RootSite = "http://localhost:8080";
        public const string DemoSite = "http://localhost:8080/sites/demo";

        protected readonly string Folder;

        protected FarmTest()
        {
            // A fresh GUID folder per test keeps one test's farm and log files away from
            // another's.
            Folder = Path.Combine(Path.GetTempPath(), "spbw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string bin = Path.GetDirectoryName(typeof(FarmTest).Assembly.Location);
            // The sample farm is found relative to the test binaries' folder, one level up under
            // stubs/SharePoint.
            File.Copy(Path.Combine(bin, "..", "stubs", "SharePoint", "farm.xml"), Path.Combine(Folder, "farm.xml"));
            Environment.SetEnvironmentVariable("SP_FARM", Path.Combine(Folder, "farm.xml"));
            // Clearing SP_USER means no user setting carries over from an earlier test.
            Environment.SetEnvironmentVariable("SP_USER", null);
            LogManagement.m_Path = Path.Combine(Folder, "log");
        }

        protected static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free loopback port. The listener is stopped
            // straight away, so the port is only known to be free at this moment.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("SP_FARM", null);
            Environment.SetEnvironmentVariable("SP_USER", null);
            // Only an IOException from deleting the folder is swallowed, for example a log file
            // still held open.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}

namespace Tibco.SharePointBW.Tests
{
    using System.Linq;
    using Microsoft.SharePoint;
    using Tibco.SharePointBW.WCF.Custom.EMS;
    using TIBCO.EMS.Server;

    /// <summary>A farm test with the EMS replacement started in-process on a free port.</summary>
    public abstract class EmsTest : FarmTest
    {
        protected readonly EmsServer Ems;

        protected EmsTest()
        {
            string bin = Path.GetDirectoryName(typeof(FarmTest).Assembly.Location);
            // Port 0 lets the server choose its port, which the config helpers read back from
            // Ems.Port after Start.
            Ems = new EmsServer(Path.Combine(bin, "tibemsd.conf"), TextWriter.Null, 0);
            Ems.Start();
        }

        public override void Dispose()
        {
            // The server is stopped before the base class deletes the folder and clears SP_FARM.
            Ems.Stop();
            base.Dispose();
        }

        protected EMSConfig NonJndiConfig()
        {
            // A GUID in ClientID gives each built config a distinct client ID.
            return new EMSConfig { ProviderURL = "tcp://localhost:" + Ems.Port, EMSUserName = "admin", EMSPassword = "secret", ClientID = "sharepoint-" + Guid.NewGuid() };
        }

        protected EMSConfig JndiConfig()
        {
            // JNDI settings point the naming URL at the same server and name the two factories.
            // The JNDI password is the one the round-trip test expects to get back.
            return new EMSConfig
            {
                UsedJNDI = true, JNDIContextURL = "tibjmsnaming://localhost:" + Ems.Port, JNDIUsername = "admin", JNDIPassword = "secret",
                JNDITopicConnectionFactory = "TopicConnectionFactory", JNDIQueueConnectionFactory = "QueueConnectionFactory", EMSUserName = "admin"
            };
        }

        protected static SPList DemoList(string title)
        {
            // A new SPSite each call reads the list from the farm's current state rather than from
            // an earlier object.
            return new SPSite(DemoSite).RootWeb.Lists[title];
        }
    }
}
