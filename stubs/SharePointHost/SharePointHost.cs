// The host example (not SharePoint, and no logic of the plug-in): it does SharePoint's part for the hosted code.
//   SharePointHost serve [port]      hosts the plug-in's WCF services for every site collection of the farm at
//                                    <site collection URL>/_vti_bin/<class name>.svc, each host made by the
//                                    plug-in's CustomMultipleBaseAddressBasicHttpBindingServiceHostFactory, and
//                                    <web URL>/_layouts/RefreshData.aspx?List=<list>, the page with the web parts
//   SharePointHost item add <site URL> <web> <list title> Field=Value ...
//   SharePointHost item update <site URL> <web> <list title> <id> Field=Value ...
//   SharePointHost item delete <site URL> <web> <list title> <id>
//                                    changes a list item through the object model, so that the SharePoint
//                                    stand-in fires the list's registered event receivers; prints the item's id
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Tibco.SharePointBW.WCF.Custom;
using Tibco.SharePointBW.WCF.Custom.EMS;
using Tibco.SharePointBW.WCF.Custom.EventHandler;
using Tibco.SharePointBW.WCF.Custom.HTTP;
using Tibco.SharePointBW.WCF.Custom.ListAccess;

namespace SharePointHost
{
    public class Program
    {
        public static readonly Type[] Services = { typeof(ListsManagement), typeof(RegisterEventHandleManager), typeof(EMSServerConfigManagement), typeof(HttpConfigManagement) };

        private class Factory : CustomMultipleBaseAddressBasicHttpBindingServiceHostFactory
        {
            public ServiceHost Create(Type serviceType, Uri address)
            {
                return CreateServiceHost(serviceType, new[] { address });
            }
        }

        /// <summary>
        /// Opens the services of every site collection; a port other than 0 replaces the farm's, and then the
        /// Central Administration, whose URLs would fall on the same addresses, is left out.
        /// </summary>
        public static List<ServiceHost> OpenServices(int port)
        {
            List<ServiceHost> hosts = new List<ServiceHost>();
            foreach (SPWebApplication application in SPWebService.ContentService.WebApplications)
            {
                if (port != 0 && application is SPAdministrationWebApplication)
                {
                    continue;
                }
                foreach (SPSite site in application.Sites)
                {
                    UriBuilder siteUrl = new UriBuilder(site.Url);
                    if (port != 0)
                    {
                        siteUrl.Port = port;
                    }
                    foreach (Type service in Services)
                    {
                        ServiceHost host = new Factory().Create(service, new Uri(siteUrl.Uri.ToString().TrimEnd('/') + "/_vti_bin/" + service.Name + ".svc"));
                        host.Open();
                        hosts.Add(host);
                    }
                }
            }
            return hosts;
        }

        public static int Main(string[] args)
        {
            if (args.Length >= 1 && args[0] == "serve")
            {
                foreach (ServiceHost host in OpenServices(args.Length > 1 ? Int32.Parse(args[1]) : 0))
                {
                    Console.WriteLine("serving " + host.BaseAddresses[0]);
                }
                List<string> webUrls = new List<string>();
                foreach (SPWebApplication application in SPWebService.ContentService.WebApplications)
                {
                    foreach (SPSite site in application.Sites)
                    {
                        webUrls.AddRange(site.AllWebs.Cast<SPWeb>().Select(w => w.Url));
                    }
                }
                LayoutsPages.Serve(webUrls);
                webUrls.ForEach(url => Console.WriteLine("serving " + url + "/_layouts/RefreshData.aspx?List=<list title or id>"));
                Thread.Sleep(Timeout.Infinite);
            }
            if (args.Length >= 5 && args[0] == "item")
            {
                SPList list = new SPSite(args[2]).OpenWeb(args[3]).Lists[args[4]];
                SPListItem item = args[1] == "add" ? list.Items.Add() : list.GetItemById(Int32.Parse(args[5]));
                if (args[1] == "delete")
                {
                    item.Delete();
                }
                else
                {
                    foreach (string assignment in args.Skip(args[1] == "add" ? 5 : 6))
                    {
                        int equals = assignment.IndexOf('=');
                        item[assignment.Substring(0, equals)] = assignment.Substring(equals + 1);
                    }
                    item.Update();
                }
                Console.WriteLine(item.ID);
                return 0;
            }
            Console.Error.WriteLine("usage: SharePointHost serve [port] | item add|update|delete <site URL> <web> <list title> [<id>] [Field=Value ...]");
            return 1;
        }
    }
}
