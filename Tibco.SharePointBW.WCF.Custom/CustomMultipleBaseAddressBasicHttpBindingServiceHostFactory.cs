/*
 * Subclasses the SharePoint multiple-base-address basic HTTP host factory unchanged and only adds
 * the auth-scheme-in-endpoint-address attribute.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using Microsoft.SharePoint.Client.Services;

namespace Tibco.SharePointBW.WCF.Custom
{
    [ServiceFactoryUsingAuthSchemeInEndpointAddress]
    public class CustomMultipleBaseAddressBasicHttpBindingServiceHostFactory : MultipleBaseAddressBasicHttpBindingServiceHostFactory
    {
    }
}
