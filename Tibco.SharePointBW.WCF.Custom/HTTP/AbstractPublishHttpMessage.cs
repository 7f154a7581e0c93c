/*
 * Declares the abstract base for HTTP publishers and leaves its single publishing method to
 * subclasses.
 */
using System.Collections.Generic;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    public abstract class AbstractPublishHttpMessage : IPublishHttpMessage
    {
        

        public abstract void PublishHttpMessages(HttpConfig httpConfig, string msg, IDictionary<string, object> properties);
    }
    
}
