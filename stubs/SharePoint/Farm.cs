// Stand-in for Microsoft SharePoint Server (not the product): the farm that the SharePoint object model of this
// stand-in reads and writes. The farm is one XML file: SP_FARM names it; without it, farm.xml beside this dll.
// The file is read again at each new SPSite(url) when it changed on disk, and written back on each Update().
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    internal static class FarmStore
    {
        private static readonly object sync = new object();
        private static XDocument document;
        private static string loadedPath;
        private static DateTime loadedTime;

        public static string FarmPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SP_FARM");
                if (String.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(FarmStore).Assembly.Location), "farm.xml");
                }
                return Path.GetFullPath(path);
            }
        }

        public static XElement Root
        {
            get
            {
                lock (sync)
                {
                    if (document == null || loadedPath != FarmPath)
                    {
                        Load();
                    }
                    return document.Root;
                }
            }
        }

        /// <summary>Reads the file again when it changed on disk since it was read or written here.</summary>
        public static void Refresh()
        {
            lock (sync)
            {
                if (document == null || loadedPath != FarmPath || File.GetLastWriteTimeUtc(FarmPath) != loadedTime)
                {
                    Load();
                }
            }
        }

        private static void Load()
        {
            string path = FarmPath;
            document = XDocument.Load(path);
            loadedPath = path;
            loadedTime = File.GetLastWriteTimeUtc(path);
        }

        public static void Save()
        {
            lock (sync)
            {
                if (document == null)
                {
                    return;
                }
                string temp = loadedPath + ".tmp";
                document.Save(temp);
                File.Copy(temp, loadedPath, true);
                File.Delete(temp);
                // a later time than the last one read, so that other processes see the change
                DateTime time = DateTime.UtcNow;
                if (time <= loadedTime)
                {
                    time = loadedTime.AddMilliseconds(10);
                }
                File.SetLastWriteTimeUtc(loadedPath, time);
                loadedTime = File.GetLastWriteTimeUtc(loadedPath);
            }
        }

        public static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null)
            {
                child = new XElement(name);
                parent.Add(child);
            }
            return child;
        }

        public static Guid Id(XElement element)
        {
            return new Guid((string)element.Attribute("Id"));
        }

        public static bool Flag(XElement element, string name)
        {
            return String.Equals((string)element.Attribute(name), "true", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A property bag over a "Properties" element of the farm: each key is a Property element with Key and Value.
    /// Setting a key to null removes it. Values come back as strings, as the farm file keeps them.
    /// </summary>
    public class SPPropertyBag : Hashtable
    {
        private readonly XElement element;

        internal SPPropertyBag(XElement element)
        {
            this.element = element;
        }

        private XElement Find(object key)
        {
            string name = Convert.ToString(key);
            return element.Elements("Property").FirstOrDefault(p => String.Equals((string)p.Attribute("Key"), name, StringComparison.OrdinalIgnoreCase));
        }

        public override object this[object key]
        {
            get
            {
                XElement property = Find(key);
                return property == null ? null : (string)property.Attribute("Value");
            }
            set
            {
                XElement property = Find(key);
                if (value == null)
                {
                    if (property != null)
                    {
                        property.Remove();
                    }
                }
                else if (property == null)
                {
                    element.Add(new XElement("Property", new XAttribute("Key", Convert.ToString(key)), new XAttribute("Value", Convert.ToString(value))));
                }
                else
                {
                    property.SetAttributeValue("Value", Convert.ToString(value));
                }
            }
        }

        public string this[string key]
        {
            get { return (string)((Hashtable)this)[key]; }
            set { ((Hashtable)this)[key] = value; }
        }

        public override bool ContainsKey(object key)
        {
            return Find(key) != null;
        }

        public override bool Contains(object key)
        {
            return ContainsKey(key);
        }

        public override void Remove(object key)
        {
            this[key] = null;
        }

        public override int Count
        {
            get { return element.Elements("Property").Count(); }
        }

        /// <summary>
        /// Keys come back in their stored case, and lookups ignore case. SharePoint's SPPropertyBag
        /// is a StringDictionary, whose keys come back in lower case.
        /// </summary>
        public override ICollection Keys
        {
            get { return element.Elements("Property").Select(p => (string)p.Attribute("Key")).ToList(); }
        }
    }
}
