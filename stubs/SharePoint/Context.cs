// Stand-in for Microsoft SharePoint Server (not the product): the request context (SPContext), SPUtility,
// and the WCF host factory of Microsoft.SharePoint.Client.Services that the plug-in's services use.
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Web;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        private SPContext(SPWeb web, SPList list)
        {
            Web = web;
            List = list;
        }

        public SPWeb Web { get; private set; }
        public SPList List { get; private set; }
        public Guid ListId { get { return List == null ? Guid.Empty : List.ID; } }
        public SPSite Site { get { return Web.Site; } }

        public static SPContext GetContext(HttpContext context, int itemId, Guid listId, SPWeb web)
        {
            return new SPContext(web, listId == Guid.Empty ? null : web.Lists[listId]);
        }

        /// <summary>
        /// In an ASP.NET request, the context the host put into its Items ("DefaultSPContext"); inside a WCF
        /// operation, the web whose URL starts the called address (web URL/_vti_bin/name.svc).
        /// </summary>
        public static SPContext Current
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    return HttpContext.Current.Items["DefaultSPContext"] as SPContext;
                }
                if (OperationContext.Current != null)
                {
                    string address = OperationContext.Current.IncomingMessageHeaders.To.GetLeftPart(UriPartial.Path);
                    int layouts = address.IndexOf("/_vti_bin/", StringComparison.OrdinalIgnoreCase);
                    string webUrl = (layouts < 0 ? address : address.Substring(0, layouts)).TrimEnd('/');
                    SPSite site = new SPSite(webUrl);
                    SPWeb web = site.OpenWeb(new Uri(webUrl).AbsolutePath) ?? site.RootWeb;
                    return new SPContext(web, null);
                }
                return null;
            }
        }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    [Flags]
    public enum SPRedirectFlags
    {
        Default = 0,
        CheckUrl = 1
    }

    public class SPUtility
    {
        public static bool Redirect(string url, SPRedirectFlags flags, HttpContext context)
        {
            context.Response.Redirect(url, false);
            return true;
        }
    }
}

// Namespaces that the plug-in's files name in their usings; they use none of their members.
namespace Microsoft.SharePoint.WebControls
{
    public class SPControl
    {
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class SPWebPartManager
    {
    }
}

namespace Microsoft.SharePoint.Workflow
{
    public class SPWorkflow
    {
    }
}

namespace Microsoft.SharePoint.Client.Services
{
    /// <summary>Hosts a service with a BasicHttpBinding endpoint for each of its service contracts at each base address.</summary>
    public class MultipleBaseAddressBasicHttpBindingServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            ServiceHost host = new ServiceHost(serviceType, baseAddresses);
            foreach (Type contract in serviceType.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
            {
                foreach (Uri address in baseAddresses)
                {
                    host.AddServiceEndpoint(contract, new BasicHttpBinding(), address);
                }
            }
            return host;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BasicHttpBindingServiceMetadataExchangeEndpointAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceFactoryUsingAuthSchemeInEndpointAddressAttribute : Attribute
    {
    }
}
