/*
 * Declares WCF data contracts that hold registration settings. A base contract carries a site URL,
 * assembly name, class name and event-type names, and three derived contracts add content-type,
 * list or web targets. Only members marked DataMember are serialized, and each derived class has
 * its own DataContract attribute so its added members serialize with the inherited ones.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Tibco.SharePointBW.WCF.Custom.EventHandler
{
    /// <summary>
    /// These members are shared by all three derived contracts; a serialized derived object
    /// includes these inherited values as well as its own.
    /// </summary>
    [DataContractAttribute]
    public class RegisterConfigBase
    {
        [DataMember]
        public string SiteUrl { get; set; }

        [DataMember]
        public string AssemblyName { get; set; }
        [DataMember]
        public string Classname { get; set; }
        [DataMember]
        public List<string> EventTypeList { get; set; }
    }



    //Configuration for ContentTypes register
    [DataContractAttribute]
    public class RegisterConfig4ContentTypes : RegisterConfigBase
    {
        [DataMember]
        public string WebName { get; set; }
        [DataMember]
        public string ListName { get; set; }
        [DataMember]
        public bool BWebScope { get; set; }
        [DataMember]
        public List<string> ContentTypeList { get; set; }
    }

    //Configuration for Lists register
    [DataContractAttribute]
    public class RegisterConfig4Lists : RegisterConfigBase
    {
        [DataMember]
        public string WebName { get; set; }
        [DataMember]
        public string WebGUID { get; set; }
        [DataMember]
        public List<string> ListNames { get; set; }
        [DataMember]
        public List<string> ListGUIDs { get; set; }
    }

    //Configuration for Webs register
    [DataContractAttribute]
    public class RegisterConfig4Webs : RegisterConfigBase
    {
        [DataMember]
        public List<string> WebNames { get; set; }
    }
}
