// Stand-in for Microsoft SharePoint Server (not the product): the farm's administration objects
// (Microsoft.SharePoint.Administration) that the plug-in calls, over the farm file of Farm.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Administration
{
    public class SPFarm
    {
        public static SPFarm Local
        {
            get { return new SPFarm(); }
        }

        /// <summary>The farm's property bag; Update() writes its changes to the farm file.</summary>
        public Hashtable Properties
        {
            get { return new SPPropertyBag(FarmStore.Child(FarmStore.Root, "Properties")); }
        }

        public void Update()
        {
            FarmStore.Save();
        }

        public SPServiceCollection Services
        {
            // The farm's service list here holds only the content web service, unlike SharePoint,
            // whose farm lists every service it runs.
            get { return new SPServiceCollection(new SPService[] { SPWebService.ContentService }); }
        }
    }

    public class SPService
    {
    }

    public class SPServiceCollection : IEnumerable
    {
        private readonly List<SPService> services;

        internal SPServiceCollection(IEnumerable<SPService> services)
        {
            this.services = services.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return services.GetEnumerator();
        }
    }

    public class SPWebService : SPService
    {
        public static SPWebService ContentService
        {
            get { return new SPWebService(); }
        }

        public SPWebApplicationCollection WebApplications
        {
            get
            {
                FarmStore.Refresh();
                return new SPWebApplicationCollection(FarmStore.Root.Elements("WebApplication").Select(e =>
                    FarmStore.Flag(e, "Administration") ? new SPAdministrationWebApplication(e) : new SPWebApplication(e)));
            }
        }
    }

    public class SPWebApplication
    {
        internal readonly XElement Element;

        internal SPWebApplication(XElement element)
        {
            Element = element;
        }

        public Guid Id { get { return FarmStore.Id(Element); } }
        public string Name { get { return (string)Element.Attribute("Name"); } }
        public string DisplayName { get { return Name; } }

        public SPSiteCollection Sites
        {
            get { return new SPSiteCollection(Element.Elements("Site").Select(s => new SPSite(s))); }
        }
    }

    public class SPAdministrationWebApplication : SPWebApplication
    {
        internal SPAdministrationWebApplication(XElement element)
            : base(element)
        {
        }
    }

    public class SPWebApplicationCollection : IEnumerable
    {
        private readonly List<SPWebApplication> applications;

        internal SPWebApplicationCollection(IEnumerable<SPWebApplication> applications)
        {
            this.applications = applications.ToList();
        }

        public int Count { get { return applications.Count; } }

        public SPWebApplication this[Guid id]
        {
            get { return applications.FirstOrDefault(a => a.Id == id); }
        }

        public IEnumerator GetEnumerator()
        {
            return applications.GetEnumerator();
        }
    }

    public class SPSiteCollection : IEnumerable
    {
        private readonly List<SPSite> sites;

        internal SPSiteCollection(IEnumerable<SPSite> sites)
        {
            this.sites = sites.ToList();
        }

        public int Count { get { return sites.Count; } }

        public IEnumerator GetEnumerator()
        {
            return sites.GetEnumerator();
        }
    }
}
