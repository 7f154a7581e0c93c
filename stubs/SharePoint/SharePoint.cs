// Stand-in for Microsoft SharePoint Server (not the product): the types and members of the server object model
// (Microsoft.SharePoint) that the plug-in calls, over the farm file of Farm.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.SharePoint.Administration;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// Imitates the Microsoft.SharePoint server object model over an XML farm document held by
    /// FarmStore. Site, web, list, item, field, content type and receiver-definition objects each
    /// wrap one XElement and mostly read their properties from its attributes on every access.
    /// Changes are made straight in the shared XML tree. Item field writes stay in memory until
    /// Update, which saves the whole store. SPSite's URL constructor refreshes the store before it
    /// matches. Item Update and Delete raise the list's registered receivers through FireItemEvent,
    /// which creates the receiver classes by reflection.
    /// </summary>
    public enum SPBaseType
    {
        UnspecifiedBaseType = -1,
        GenericList = 0,
        DocumentLibrary = 1,
        Unused = 2,
        DiscussionBoard = 3,
        Survey = 4,
        Issue = 5
    }

    public enum SPListTemplateType
    {
        InvalidType = -1,
        NoListTemplate = 0,
        GenericList = 100,
        DocumentLibrary = 101,
        Survey = 102,
        Links = 103,
        Announcements = 104,
        Contacts = 105,
        Events = 106,
        Tasks = 107,
        DiscussionBoard = 108,
        PictureLibrary = 109,
        IssueTracking = 1100
    }

    public enum SPFieldType
    {
        Invalid = 0,
        Integer = 1,
        Text = 2,
        Note = 3,
        DateTime = 4,
        Counter = 5,
        Choice = 6,
        Lookup = 7,
        Boolean = 8,
        Number = 9,
        Currency = 10,
        URL = 11,
        Computed = 12,
        Guid = 14,
        File = 18,
        Attachments = 19,
        User = 20,
        ContentTypeId = 25
    }

    public enum SPEventReceiverType
    {
        InvalidReceiver = -1,
        ItemAdding = 1,
        ItemUpdating = 2,
        ItemDeleting = 3,
        SiteDeleting = 201,
        WebDeleting = 202,
        WebMoving = 203,
        WebAdding = 204,
        ItemAdded = 10001,
        ItemUpdated = 10002,
        ItemDeleted = 10003,
        ItemCheckedIn = 10004,
        ItemCheckedOut = 10005,
        ItemAttachmentAdded = 10009,
        ItemAttachmentDeleted = 10010,
        SiteDeleted = 10201,
        WebDeleted = 10202,
        WebMoved = 10203,
        WebProvisioned = 10204
    }

    [Flags]
    public enum SPBasePermissions : ulong
    {
        EmptyMask = 0,
        ViewListItems = 0x1,
        AddListItems = 0x2,
        EditListItems = 0x4,
        DeleteListItems = 0x8,
        Open = 0x10000,
        ViewPages = 0x20000,
        FullMask = 0x7FFFFFFFFFFFFFFF
    }

    public enum SPQueryThrottleOption
    {
        Default = 0,
        Override = 1,
        Strict = 2
    }

    public class SPSecurity
    {
        public delegate void CodeToRunElevated();

        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            // Runs the delegate at once on the calling thread with no change of identity, unlike
            // SharePoint, which runs it under the application pool account.
            secureCode();
        }
    }

    public class SPUser
    {
        internal readonly XElement Element;

        internal SPUser(XElement element)
        {
            Element = element;
        }

        public int ID { get { return (int)Element.Attribute("Id"); } }
        public string Name { get { return (string)Element.Attribute("Name"); } }
        public string LoginName { get { return (string)Element.Attribute("Login"); } }

        internal SPBasePermissions Permissions
        {
            get { return (SPBasePermissions)Enum.Parse(typeof(SPBasePermissions), (string)Element.Attribute("Permissions")); }
        }

        /// <summary>The user that SP_USER names by login, else the farm's first user.</summary>
        internal static SPUser Current
        {
            get
            {
                // The user comes from an environment variable or the farm's first user, unlike
                // SharePoint, which takes it from the request's authenticated identity.
                string login = Environment.GetEnvironmentVariable("SP_USER");
                IEnumerable<XElement> users = FarmStore.Root.Element("Users").Elements("User");
                XElement user = String.IsNullOrEmpty(login) ? null
                    : users.FirstOrDefault(u => String.Equals((string)u.Attribute("Login"), login, StringComparison.OrdinalIgnoreCase));
                return new SPUser(user ?? users.First());
            }
        }
    }

    public class SPSite : IDisposable
    {
        internal readonly XElement Element;
        private SPWeb rootWeb;
        private readonly string requestUrl;

        internal SPSite(XElement element)
        {
            Element = element;
        }

        /// <summary>Opens the site collection whose URL is the longest that starts the given URL.</summary>
        public SPSite(string requestUrl)
        {
            FarmStore.Refresh();
            string url = requestUrl.TrimEnd('/') + "/";
            XElement found = null;
            int foundLength = -1;
            foreach (XElement site in FarmStore.Root.Descendants("Site"))
            {
                string siteUrl = AbsoluteUrl(site).TrimEnd('/') + "/";
                if (url.StartsWith(siteUrl, StringComparison.OrdinalIgnoreCase) && siteUrl.Length > foundLength)
                {
                    found = site;
                    foundLength = siteUrl.Length;
                }
            }
            if (found == null)
            {
                throw new FileNotFoundException("The site " + requestUrl + " could not be found in the Web application.");
            }
            Element = found;
            this.requestUrl = url;
        }

        internal static string AbsoluteUrl(XElement site)
        {
            string host = ((string)site.Parent.Attribute("Url")).TrimEnd('/');
            return (host + (string)site.Attribute("Url")).TrimEnd('/');
        }

        public Guid ID { get { return FarmStore.Id(Element); } }
        public string Url { get { return AbsoluteUrl(Element); } }
        internal string ServerRelativeUrl { get { return (string)Element.Attribute("Url"); } }
        /// <summary>
        /// Stored but never checked here; SharePoint refuses updates made during GET requests
        /// unless this is set.
        /// </summary>
        public bool AllowUnsafeUpdates { get; set; }

        public SPWeb RootWeb
        {
            get
            {
                if (rootWeb == null)
                {
                    rootWeb = new SPWeb(this, Element.Element("Web"));
                }
                return rootWeb;
            }
        }

        public SPWebCollection AllWebs
        {
            get { return new SPWebCollection(Element.Descendants("Web").Select(w => new SPWeb(this, w))); }
        }

        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(FarmStore.Child(Element, "EventReceivers")); }
        }

        /// <summary>Opens the web that the URL given to the constructor names: the deepest web whose URL starts it.</summary>
        public SPWeb OpenWeb()
        {
            XElement web = requestUrl == null ? null : Element.Descendants("Web")
                .Where(w => requestUrl.StartsWith(new SPWeb(this, w).Url + "/", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(w => ((string)w.Attribute("Url")).Length).FirstOrDefault();
            return web == null ? RootWeb : new SPWeb(this, web);
        }

        /// <summary>Opens a web by site-relative or server-relative URL; null where there is none.</summary>
        public SPWeb OpenWeb(string strUrl)
        {
            string url = (strUrl ?? "").Trim('/');
            XElement web = null;
            if ((strUrl ?? "").StartsWith("/"))
            {
                web = FindWeb(url);
            }
            if (web == null)
            {
                web = FindWeb((ServerRelativeUrl.Trim('/') + "/" + url).Trim('/'));
            }
            // For a URL with no web, SharePoint returns an SPWeb whose Exists is false rather than
            // null.
            return web == null ? null : new SPWeb(this, web);
        }

        private XElement FindWeb(string serverRelativeUrl)
        {
            return Element.Descendants("Web").FirstOrDefault(w => String.Equals(((string)w.Attribute("Url")).Trim('/'), serverRelativeUrl, StringComparison.OrdinalIgnoreCase));
        }

        public SPWeb OpenWeb(Guid gWebId)
        {
            XElement web = Element.Descendants("Web").FirstOrDefault(w => FarmStore.Id(w) == gWebId);
            return web == null ? null : new SPWeb(this, web);
        }

        /// <summary>
        /// Releases nothing, whereas SharePoint's Dispose frees the site's unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPWeb : IDisposable
    {
        internal readonly XElement Element;
        private readonly SPSite site;
        private SPPropertyBag allProperties;

        internal SPWeb(SPSite site, XElement element)
        {
            this.site = site;
            Element = element;
        }

        public Guid ID { get { return FarmStore.Id(Element); } }
        public string Title { get { return (string)Element.Attribute("Title"); } }
        public string ServerRelativeUrl { get { return (string)Element.Attribute("Url"); } }
        public string Url { get { return (((string)site.Element.Parent.Attribute("Url")).TrimEnd('/') + ServerRelativeUrl).TrimEnd('/'); } }
        public bool IsRootWeb { get { return Element.Parent == site.Element; } }
        public SPSite Site { get { return site; } }
        public bool AllowUnsafeUpdates { get; set; }
        public SPUser CurrentUser { get { return SPUser.Current; } }

        public string Name
        {
            get
            {
                string url = ServerRelativeUrl.TrimEnd('/');
                return IsRootWeb ? "" : url.Substring(url.LastIndexOf('/') + 1);
            }
        }

        public SPListCollection Lists
        {
            get { return new SPListCollection(this); }
        }

        public SPContentTypeCollection ContentTypes
        {
            get { return new SPContentTypeCollection(FarmStore.Child(Element, "ContentTypes")); }
        }

        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(FarmStore.Child(Element, "EventReceivers")); }
        }

        public Hashtable AllProperties
        {
            get
            {
                if (allProperties == null)
                {
                    allProperties = new SPPropertyBag(FarmStore.Child(Element, "Properties"));
                }
                return allProperties;
            }
        }

        public SPPropertyBag Properties
        {
            get { return (SPPropertyBag)AllProperties; }
        }

        public void Update()
        {
            FarmStore.Save();
        }

        /// <summary>
        /// Runs a cross-list query. It handles Lists (ServerTemplate, BaseType or List ID), Webs (Scope
        /// Recursive or SiteCollection, else this web only), ViewFields, RowLimit and a Where of one Eq or
        /// Neq; it leaves out other CAML operators, ordering and throttling.
        /// </summary>
        public System.Data.DataTable GetSiteData(SPSiteDataQuery query)
        {
            XElement lists = XElement.Parse(String.IsNullOrEmpty(query.Lists) ? "<Lists/>" : query.Lists);
            XElement webs = XElement.Parse(String.IsNullOrEmpty(query.Webs) ? "<Webs/>" : query.Webs);
            string scope = (string)webs.Attribute("Scope") ?? "";
            List<string> fields = String.IsNullOrEmpty(query.ViewFields) ? new List<string>()
                : XElement.Parse("<V>" + query.ViewFields + "</V>").Elements("FieldRef").Select(f => (string)f.Attribute("Name")).ToList();
            XElement where = String.IsNullOrEmpty(query.Query) ? null : XElement.Parse("<Q>" + query.Query + "</Q>").Element("Where");
            List<Guid> listIds = lists.Elements("List").Select(l => new Guid((string)l.Attribute("ID"))).ToList();

            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("ListId");
            table.Columns.Add("WebId");
            table.Columns.Add("ID");
            foreach (string field in fields.Where(f => f != "ID"))
            {
                table.Columns.Add(field);
            }

            IEnumerable<SPWeb> scopeWebs = scope.Equals("SiteCollection", StringComparison.OrdinalIgnoreCase) ? site.AllWebs.Cast<SPWeb>()
                : scope.Equals("Recursive", StringComparison.OrdinalIgnoreCase) ? Element.DescendantsAndSelf("Web").Select(w => new SPWeb(site, w))
                : new[] { this };
            foreach (SPWeb web in scopeWebs)
            {
                foreach (SPList list in web.Lists)
                {
                    bool byId = listIds.Count > 0 && listIds.Contains(list.ID);
                    bool byTemplate = listIds.Count == 0 && (lists.Attribute("ServerTemplate") == null || (int)lists.Attribute("ServerTemplate") == (int)list.BaseTemplate)
                        && (lists.Attribute("BaseType") == null || (int)lists.Attribute("BaseType") == (int)list.BaseType);
                    if (!byId && !byTemplate)
                    {
                        continue;
                    }
                    foreach (SPListItem item in list.Items)
                    {
                        if (table.Rows.Count >= query.RowLimit && query.RowLimit > 0)
                        {
                            return table;
                        }
                        if (where != null && !Matches(item, where.Elements().First()))
                        {
                            continue;
                        }
                        System.Data.DataRow row = table.NewRow();
                        row["ListId"] = list.ID.ToString("B").ToUpperInvariant();
                        row["WebId"] = web.ID.ToString("B").ToUpperInvariant();
                        row["ID"] = item.ID.ToString(CultureInfo.InvariantCulture);
                        foreach (string field in fields.Where(f => f != "ID"))
                        {
                            row[field] = Convert.ToString(item[field]);
                        }
                        table.Rows.Add(row);
                    }
                }
            }
            return table;
        }

        private static bool Matches(SPListItem item, XElement condition)
        {
            string field = (string)condition.Element("FieldRef").Attribute("Name");
            string value = (string)condition.Element("Value");
            bool equal = String.Equals(Convert.ToString(item[field]), value, StringComparison.OrdinalIgnoreCase);
            if (condition.Name == "Eq")
            {
                return equal;
            }
            if (condition.Name == "Neq")
            {
                return !equal;
            }
            throw new NotSupportedException("The stand-in handles Eq and Neq only, not " + condition.Name);
        }

        /// <summary>Runs a Batch of Methods; it handles the Delete command (Cmd=Delete with SetList and ID).</summary>
        public string ProcessBatchData(string strBatchData)
        {
            XElement batch = XElement.Parse(strBatchData);
            StringBuilder results = new StringBuilder("<Results>");
            foreach (XElement method in batch.Elements("Method"))
            {
                Dictionary<string, string> vars = method.Elements("SetVar").ToDictionary(v => (string)v.Attribute("Name"), v => v.Value);
                string code = "0";
                try
                {
                    if (vars["Cmd"] != "Delete")
                    {
                        throw new NotSupportedException("The stand-in runs the Delete command only.");
                    }
                    SPList list = Lists[new Guid(method.Element("SetList").Value)];
                    list.GetItemById(Int32.Parse(vars["ID"])).Delete();
                }
                catch (Exception e)
                {
                    code = "-1: " + e.Message;
                }
                results.Append("<Result ID=\"").Append(vars.ContainsKey("ID") ? vars["ID"] : "").Append("\" Code=\"").Append(System.Security.SecurityElement.Escape(code)).Append("\"/>");
            }
            return results.Append("</Results>").ToString();
        }

        public void Dispose()
        {
        }
    }

    public class SPWebCollection : IEnumerable
    {
        private readonly List<SPWeb> webs;

        internal SPWebCollection(IEnumerable<SPWeb> webs)
        {
            this.webs = webs.ToList();
        }

        public int Count { get { return webs.Count; } }

        public IEnumerator GetEnumerator()
        {
            return webs.GetEnumerator();
        }
    }

    public class SPSiteDataQuery
    {
        public string Lists { get; set; }
        public string Query { get; set; }
        public string ViewFields { get; set; }
        public string Webs { get; set; }
        public uint RowLimit { get; set; }
        public SPQueryThrottleOption QueryThrottleMode { get; set; }
    }

    public class SPListCollection : IEnumerable
    {
        private readonly SPWeb web;
        private readonly List<SPList> lists;

        internal SPListCollection(SPWeb web)
        {
            this.web = web;
            lists = web.Element.Elements("List").Select(l => new SPList(web, l)).ToList();
        }

        public int Count { get { return lists.Count; } }

        public SPList this[int index] { get { return lists[index]; } }

        /// <summary>The list with this ID; null where there is none.</summary>
        public SPList this[Guid uniqueID] { get { return lists.FirstOrDefault(l => l.ID == uniqueID); } }

        /// <summary>The list with this title; null where there is none.</summary>
        public SPList this[string strListName]
        {
            // SharePoint's title indexer throws ArgumentException for a missing list instead of
            // giving null.
            get { return lists.FirstOrDefault(l => String.Equals(l.Title, strListName, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator GetEnumerator()
        {
            return lists.GetEnumerator();
        }
    }

    public class SPList
    {
        internal readonly XElement Element;
        private readonly SPWeb web;
        private SPFolder rootFolder;

        internal SPList(SPWeb web, XElement element)
        {
            this.web = web;
            Element = element;
        }

        public Guid ID { get { return FarmStore.Id(Element); } }
        public string Title { get { return (string)Element.Attribute("Title"); } }
        public bool Hidden { get { return FarmStore.Flag(Element, "Hidden"); } }
        public SPWeb ParentWeb { get { return web; } }

        public SPListTemplateType BaseTemplate
        {
            get { return (SPListTemplateType)Enum.Parse(typeof(SPListTemplateType), (string)Element.Attribute("BaseTemplate")); }
        }

        public SPBaseType BaseType
        {
            get { return (SPBaseType)Enum.Parse(typeof(SPBaseType), (string)Element.Attribute("BaseType")); }
        }

        public SPFolder RootFolder
        {
            get
            {
                if (rootFolder == null)
                {
                    rootFolder = new SPFolder(FarmStore.Child(FarmStore.Child(Element, "RootFolder"), "Properties"));
                }
                return rootFolder;
            }
        }

        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(FarmStore.Child(Element, "EventReceivers")); }
        }

        public SPContentTypeCollection ContentTypes
        {
            get { return new SPContentTypeCollection(FarmStore.Child(Element, "ContentTypes")); }
        }

        public SPFieldCollection Fields
        {
            get { return new SPFieldCollection(FarmStore.Child(Element, "Fields").Elements("Field")); }
        }

        public SPListItemCollection Items
        {
            get { return new SPListItemCollection(this, Element.Elements("Item").Where(i => !FarmStore.Flag(i, "Folder"))); }
        }

        public SPListItemCollection Folders
        {
            get { return new SPListItemCollection(this, Element.Elements("Item").Where(i => FarmStore.Flag(i, "Folder"))); }
        }

        public int ItemCount { get { return Element.Elements("Item").Count(); } }

        public SPListItem GetItemById(int id)
        {
            return FindItem(i => (int)i.Attribute("ID") == id);
        }

        public SPListItem GetItemByUniqueId(Guid uniqueId)
        {
            return FindItem(i => new Guid((string)i.Attribute("UniqueId")) == uniqueId);
        }

        private SPListItem FindItem(Func<XElement, bool> match)
        {
            XElement item = Element.Elements("Item").FirstOrDefault(match);
            if (item == null)
            {
                throw new ArgumentException("Item does not exist. It may have been deleted by another user.");
            }
            return new SPListItem(this, item);
        }

        /// <summary>From the current user's permissions in the farm.</summary>
        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            // Checks the current user's single farm-wide mask, the same for every list, whereas
            // SharePoint evaluates the list's own role assignments.
            return (SPUser.Current.Permissions & permissionMask) == permissionMask;
        }

        /// <summary>Calls the list's registered item receivers of this event type, as SharePoint does.</summary>
        internal void FireItemEvent(SPEventReceiverType type, SPListItem item)
        {
            // Receivers run synchronously on the calling thread, and ItemAdding and ItemUpdating
            // are never raised. In SharePoint, after-events run asynchronously by default, and
            // before-events fire ahead of the save.
            foreach (SPEventReceiverDefinition definition in EventReceivers.Cast<SPEventReceiverDefinition>().Where(d => d.Type == type).ToList())
            {
                SPItemEventReceiver receiver = definition.CreateReceiver() as SPItemEventReceiver;
                if (receiver == null)
                {
                    continue;
                }
                SPItemEventProperties properties = new SPItemEventProperties(type, web, this, item);
                switch (type)
                {
                    case SPEventReceiverType.ItemAdded: receiver.ItemAdded(properties); break;
                    case SPEventReceiverType.ItemUpdated: receiver.ItemUpdated(properties); break;
                    case SPEventReceiverType.ItemDeleting: receiver.ItemDeleting(properties); break;
                    case SPEventReceiverType.ItemDeleted: receiver.ItemDeleted(properties); break;
                }
            }
        }
    }

    public class SPFolder
    {
        private readonly SPPropertyBag properties;

        internal SPFolder(XElement propertiesElement)
        {
            properties = new SPPropertyBag(propertiesElement);
        }

        public Hashtable Properties { get { return properties; } }

        public void Update()
        {
            FarmStore.Save();
        }
    }

    public class SPFieldTypeDefinition
    {
        internal SPFieldTypeDefinition(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; private set; }
    }

    public class SPField
    {
        private readonly XElement element;

        internal SPField(XElement element)
        {
            this.element = element;
        }

        public Guid Id { get { return FarmStore.Id(element); } }
        public string InternalName { get { return (string)element.Attribute("InternalName"); } }
        public string StaticName { get { return InternalName; } }
        public string Title { get { return (string)element.Attribute("Title"); } }
        public bool Hidden { get { return FarmStore.Flag(element, "Hidden"); } }
        public SPFieldType Type { get { return (SPFieldType)Enum.Parse(typeof(SPFieldType), (string)element.Attribute("Type")); } }
        public SPFieldTypeDefinition FieldTypeDefinition { get { return new SPFieldTypeDefinition(Type.ToString()); } }
    }

    public class SPFieldCollection : IEnumerable
    {
        private readonly List<SPField> fields;

        internal SPFieldCollection(IEnumerable<XElement> elements)
        {
            fields = elements.Select(e => new SPField(e)).ToList();
        }

        public int Count { get { return fields.Count; } }

        public IEnumerator GetEnumerator()
        {
            return fields.GetEnumerator();
        }
    }

    public class SPContentTypeId
    {
        private readonly string id;

        internal SPContentTypeId(string id)
        {
            this.id = id;
        }

        public override string ToString()
        {
            return id;
        }
    }

    public class SPContentType
    {
        private readonly XElement element;

        internal SPContentType(XElement element)
        {
            this.element = element;
        }

        public SPContentTypeId Id { get { return new SPContentTypeId((string)element.Attribute("Id")); } }
        public string Name { get { return (string)element.Attribute("Name"); } }
        public string Group { get { return (string)element.Attribute("Group"); } }
        public bool Hidden { get { return FarmStore.Flag(element, "Hidden"); } }
        public SPFieldCollection Fields { get { return new SPFieldCollection(element.Elements("Field")); } }

        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(FarmStore.Child(element, "EventReceivers")); }
        }
    }

    public class SPContentTypeCollection : IEnumerable
    {
        private readonly List<SPContentType> contentTypes;

        internal SPContentTypeCollection(XElement element)
        {
            contentTypes = element.Elements("ContentType").Select(e => new SPContentType(e)).ToList();
        }

        public int Count { get { return contentTypes.Count; } }

        /// <summary>The content type with this name; null where there is none.</summary>
        public SPContentType this[string name]
        {
            get { return contentTypes.FirstOrDefault(c => String.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator GetEnumerator()
        {
            return contentTypes.GetEnumerator();
        }
    }

    public class SPListItem
    {
        internal readonly XElement Element;
        private readonly SPList list;

        internal SPListItem(SPList list, XElement element)
        {
            this.list = list;
            Element = element;
        }

        public int ID { get { return Element.Attribute("ID") == null ? 0 : (int)Element.Attribute("ID"); } }
        public Guid UniqueId { get { return new Guid((string)Element.Attribute("UniqueId")); } }
        public SPList ParentList { get { return list; } }
        public SPFieldCollection Fields { get { return list.Fields; } }

        public string DisplayName
        {
            get { return Convert.ToString(this["Title"] ?? this["FileLeafRef"]); }
        }

        /// <summary>The value of a field, by internal or display name; ID is the item's id.</summary>
        public object this[string fieldName]
        {
            get
            {
                // Values come back as strings, and an unknown field gives null. SharePoint returns
                // typed values and throws ArgumentException for a field the list lacks.
                if (fieldName == "ID")
                {
                    return ID;
                }
                XElement value = FindValue(fieldName);
                return value == null ? null : value.Value;
            }
            set
            {
                XElement field = FindValue(fieldName);
                if (field != null)
                {
                    field.Remove();
                }
                if (value != null)
                {
                    Element.Add(new XElement("Value", new XAttribute("Name", InternalNameOf(fieldName)), Convert.ToString(value, CultureInfo.InvariantCulture)));
                }
            }
        }

        private string InternalNameOf(string fieldName)
        {
            SPField field = list.Fields.Cast<SPField>().FirstOrDefault(f => f.Title == fieldName);
            return field == null ? fieldName : field.InternalName;
        }

        private XElement FindValue(string fieldName)
        {
            string name = InternalNameOf(fieldName);
            return Element.Elements("Value").FirstOrDefault(v => (string)v.Attribute("Name") == name);
        }

        public string GetFormattedValue(string fieldName)
        {
            return Convert.ToString(this[fieldName]);
        }

        /// <summary>Saves the item; a new item gets its ID and fires ItemAdded, an existing one ItemUpdated.</summary>
        public void Update()
        {
            bool adding = Element.Parent == null;
            if (adding)
            {
                int next = list.Element.Elements("Item").Select(i => (int)i.Attribute("ID")).DefaultIfEmpty(0).Max() + 1;
                XElement idCounter = FarmStore.Child(list.Element, "LastItemId");
                int last = String.IsNullOrEmpty(idCounter.Value) ? 0 : Int32.Parse(idCounter.Value);
                next = Math.Max(next, last + 1);
                idCounter.Value = next.ToString(CultureInfo.InvariantCulture);
                Element.SetAttributeValue("ID", next);
                list.Element.Add(Element);
            }
            FarmStore.Save();
            list.FireItemEvent(adding ? SPEventReceiverType.ItemAdded : SPEventReceiverType.ItemUpdated, this);
        }

        /// <summary>Deletes the item: ItemDeleting, then the removal, then ItemDeleted.</summary>
        public void Delete()
        {
            list.FireItemEvent(SPEventReceiverType.ItemDeleting, this);
            // The deletion goes ahead whatever an ItemDeleting receiver does, because these
            // properties have no Cancel or Status. In SharePoint, setting them stops the delete.
            Element.Remove();
            FarmStore.Save();
            list.FireItemEvent(SPEventReceiverType.ItemDeleted, this);
        }

        internal bool Exists { get { return Element.Parent != null; } }
    }

    public class SPListItemCollection : IEnumerable
    {
        private readonly SPList list;
        private readonly List<SPListItem> items;

        internal SPListItemCollection(SPList list, IEnumerable<XElement> elements)
        {
            this.list = list;
            items = elements.Select(e => new SPListItem(list, e)).ToList();
        }

        public int Count { get { return items.Count; } }

        public SPListItem this[int index] { get { return items[index]; } }

        /// <summary>A new item of the list, saved by its Update().</summary>
        public SPListItem Add()
        {
            return new SPListItem(list, new XElement("Item", new XAttribute("UniqueId", Guid.NewGuid())));
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SPEventReceiverDefinition
    {
        private readonly XElement element;

        internal SPEventReceiverDefinition(XElement element)
        {
            this.element = element;
        }

        public Guid Id { get { return FarmStore.Id(element); } }
        public SPEventReceiverType Type { get { return (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType), (string)element.Attribute("Type")); } }
        public string Assembly { get { return (string)element.Attribute("Assembly"); } }
        public string Class { get { return (string)element.Attribute("Class"); } }

        public void Delete()
        {
            element.Remove();
            FarmStore.Save();
        }

        /// <summary>Loads the receiver's assembly by its simple name from the folder of this dll.</summary>
        internal object CreateReceiver()
        {
            // Only the assembly's simple name is used, and its version, culture and key token are
            // ignored; SharePoint loads the receiver by its full strong name.
            string simpleName = Assembly.Split(',')[0].Trim();
            string folder = Path.GetDirectoryName(typeof(SPEventReceiverDefinition).Assembly.Location);
            System.Reflection.Assembly receiverAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(folder, simpleName + ".dll"));
            return Activator.CreateInstance(receiverAssembly.GetType(Class, true));
        }
    }

    public class SPEventReceiverDefinitionCollection : IEnumerable
    {
        private readonly XElement element;

        internal SPEventReceiverDefinitionCollection(XElement element)
        {
            this.element = element;
        }

        public int Count { get { return element.Elements("Receiver").Count(); } }

        public SPEventReceiverDefinition this[int index]
        {
            get { return new SPEventReceiverDefinition(element.Elements("Receiver").ElementAt(index)); }
        }

        public void Add(SPEventReceiverType receiverType, string assembly, string className)
        {
            element.Add(new XElement("Receiver", new XAttribute("Id", Guid.NewGuid()), new XAttribute("Type", receiverType),
                new XAttribute("Assembly", assembly ?? ""), new XAttribute("Class", className ?? "")));
            FarmStore.Save();
        }

        public IEnumerator GetEnumerator()
        {
            return element.Elements("Receiver").Select(r => new SPEventReceiverDefinition(r)).ToList().GetEnumerator();
        }
    }

    public class SPItemEventProperties
    {
        private readonly SPListItem item;

        internal SPItemEventProperties(SPEventReceiverType eventType, SPWeb web, SPList list, SPListItem item)
        {
            EventType = eventType;
            Web = web;
            List = list;
            this.item = item;
        }

        public SPEventReceiverType EventType { get; private set; }
        public SPWeb Web { get; private set; }
        public SPList List { get; private set; }
        public string ListTitle { get { return List.Title; } }
        public Guid ListId { get { return List.ID; } }
        public int ListItemId { get { return item.ID; } }
        public string RelativeWebUrl { get { return Web.ServerRelativeUrl.TrimStart('/'); } }

        /// <summary>The item while it exists; null once it has been deleted.</summary>
        public SPListItem ListItem { get { return item.Exists ? item : null; } }
    }

    public class SPItemEventReceiver
    {
        public virtual void ItemAdded(SPItemEventProperties properties)
        {
        }

        public virtual void ItemUpdated(SPItemEventProperties properties)
        {
        }

        public virtual void ItemDeleting(SPItemEventProperties properties)
        {
        }

        public virtual void ItemDeleted(SPItemEventProperties properties)
        {
        }
    }
}
