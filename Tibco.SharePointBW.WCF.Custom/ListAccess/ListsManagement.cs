/*
 * Exposes SharePoint list metadata and cross-list queries as a WCF service that requires ASP.NET
 * compatibility mode. GetListsByWebName and GetListFieldsSchema open the site collection and web
 * from a URL and a web name, walk the lists, content types and fields, and copy them into the
 * data-contract classes defined at the bottom of the file. QuerySiteData builds an SPSiteDataQuery
 * from a SiteDataQuery and runs it with elevated privileges against the web of the current
 * request. It returns the result table as a UTF-8 XML string with an inline schema.
 * StoreEventOperationsToListProp joins operation names with Delimiter and saves them in one list's
 * root-folder property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client.Services;
using System.ServiceModel.Activation;
using System.Xml;
using System.IO;
using Microsoft.SharePoint.Client;

using Tibco.SharePointBW.Common;
using Microsoft.SharePoint.Administration;

namespace Tibco.SharePointBW.WCF.Custom.ListAccess
{
    [BasicHttpBindingServiceMetadataExchangeEndpointAttribute]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Required)]
    public class ListsManagement : IListsManagement
    {
        /// <summary>
        /// Separator placed between operation names when they are joined into one property value.
        /// For example, ItemAdded and ItemDeleted become ItemAdded@@##ItemDeleted, and any reader
        /// that splits the value needs this same string.
        /// </summary>
        public static string Delimiter = "@@##";
        /// <summary>
        /// Key of the list root-folder property that StoreEventOperationsToListProp writes the
        /// joined operation names to.
        /// </summary>
        public static string IdentifyListConfig = "tibco.sharepoint.list.config";

        //get list information by current web

        public SPTibcoList[] GetListsByWebName(String spSiteURL, String spWebName)
        {
            // Collects every non-hidden list of the web. Each list carries its non-hidden content
            // types, and each content type carries its non-hidden fields. Hidden lists are only
            // written to the console.
            List<SPTibcoList> listLists = new List<SPTibcoList>();
            try
            {

                SPWeb spWeb = null;
                using (SPSite spSite = new SPSite(spSiteURL))
                {
                    // OpenWeb returns a web that must be disposed. The using statement below
                    // disposes it when the list walk ends, and the outer using disposes the site.
                    spWeb = spSite.OpenWeb(spWebName);
                    SPListCollection lists = spWeb.Lists;
                    using (spWeb)
                    if (lists != null)
                    {
                        foreach (SPList list in lists)
                        {
                            // EPT-21028, Do not support to the hidden list.
                            if (!list.Hidden)
                            {
                                SPTibcoList tibcoList = new SPTibcoList();
                                tibcoList.ListID = list.ID.ToString();
                                tibcoList.ListName = list.Title;

                                tibcoList.ListGroupName = ListGroupTools.calGroupNameByTemplateAndBaseType(list);

                                var contentTypesList = new List<SPTibcoContentType>();
                                // The collection is attached before it is filled, so content types
                                // added later through contentTypesList appear in tibcoList. Fields
                                // are attached the same way further down.
                                tibcoList.ContentTypes = contentTypesList;

                                SPContentTypeCollection contentTypes = list.ContentTypes;
                                foreach (SPContentType contentType in contentTypes)
                                {
                                    if (!contentType.Hidden)
                                    {
                                        SPTibcoContentType tibcoContentType = new SPTibcoContentType();
                                        tibcoContentType.ContentTypeID = contentType.Id.ToString();
                                        tibcoContentType.ContentTypeName = contentType.Name;
                                        tibcoContentType.ContentTypeGroup = contentType.Group;

                                        var fieldsList = new List<SPTibcoField>();
                                        tibcoContentType.Fields = fieldsList;

                                        SPFieldCollection fields = contentType.Fields;
                                        foreach (SPField field in fields)
                                        {
                                            if (!field.Hidden)
                                            {
                                                SPTibcoField tibcoField = new SPTibcoField();
                                                tibcoField.FieldID = field.Id.ToString();
                                                // The internal name, not the display title, is used
                                                // as the field name. The type is the name of the
                                                // field's type definition.
                                                tibcoField.FieldName = field.InternalName;
                                                tibcoField.FieldType = field.FieldTypeDefinition.TypeName;

                                                fieldsList.Add(tibcoField);
                                            }
                                        }

                                        contentTypesList.Add(tibcoContentType);
                                    }
                                }

                                listLists.Add(tibcoList);
                            }
                            else
                            {
                                Console.WriteLine("Hidden List Title:" + list.Title);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Custom WCF");
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                // Every failure is logged with its stack trace and then rethrown as a plain
                // Exception that holds only the message. Callers therefore see the text but not
                // the original exception type.
                throw new Exception(e.Message);
            }
            return listLists.ToArray();
        }


        public bool StoreEventOperationsToListProp(string spSiteURL, string spWebName, string listId, string listName, string[] operationNames)
        {
            // Starts as true and becomes false if opening the site, web or list, or writing the
            // property, throws. Failures are logged and never thrown to the caller.
            bool returnContent = true;
            SPWeb spWeb = null;
            try
            {
                using (SPSite spSite = new SPSite(spSiteURL))
                {
                    try
                    {
                        spWeb = spSite.OpenWeb(spWebName);
                        SPList spList = null;

                        // A non-empty listId takes precedence and must parse as a GUID; new Guid
                        // throws otherwise, which lands in the catch. Only when listId is null or
                        // empty is the list looked up by title.
                        if (listId != null && listId.Length > 0)
                        {
                            Guid guid = new Guid(listId);
                            spList = spWeb.Lists[guid];
                        }
                        else
                        {
                            spList = spWeb.Lists[listName];
                        }
                        // The property is replaced, not merged, so it holds exactly the current
                        // names. A null or empty array stores an empty string. Update on the root
                        // folder is what persists the change.
                        spList.RootFolder.Properties[IdentifyListConfig] = ConvertAllOperationNames2OneStr(operationNames);
                        spList.RootFolder.Update();

                    }
                    catch (Exception e)
                    {
                        returnContent = false;
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                    }
                    finally
                    {
                        // spWeb is disposed here rather than by a using statement because it is
                        // assigned inside the try. The SPSite is disposed by the enclosing using.
                        if (spWeb != null)
                        {
                            spWeb.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                returnContent = false;
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Custom WCF");
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
            }

            return returnContent;
        }

        private string ConvertAllOperationNames2OneStr(string[] operationNames)
        {
            // Puts Delimiter only between neighbouring names, so there is never a leading or
            // trailing delimiter. For example, ["A"] gives "A", ["A","B","C"] gives "A@@##B@@##C",
            // and null or empty input gives an empty string.
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            try
            {
                if (operationNames != null && operationNames.Count() > 0)
                {
                    for (int i = 0, iLen = operationNames.Count(); i < iLen; i++)
                    {
                        strBuilder.Append(operationNames[i]);
                        if (iLen != 1 && i != (iLen - 1))
                        {
                            strBuilder.Append(Delimiter);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Custom WCF");
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
            }

            return strBuilder.ToString();
        }


        public string QuerySiteData(SiteDataQuery query)
        {
            // create query object
            SPSiteDataQuery oSiteQuery = new SPSiteDataQuery();

            // set properties on query object
            if (!String.IsNullOrEmpty(query.Lists))
            {
                // Only non-empty strings are copied. Any member the caller leaves null or empty
                // keeps the SPSiteDataQuery default instead of being overwritten.
                oSiteQuery.Lists = query.Lists;
            }
            if (!String.IsNullOrEmpty(query.Query))
            {
                oSiteQuery.Query = query.Query;
            }

            if (!String.IsNullOrEmpty(query.ViewFields))
            {
                oSiteQuery.ViewFields = query.ViewFields;
            }
            if (!String.IsNullOrEmpty(query.Webs))
            {
                oSiteQuery.Webs = query.Webs;
            }

            // A RowLimit of 0 means no override, and the query keeps its default limit.
            if (query.RowLimit > 0)
            {
                oSiteQuery.RowLimit = query.RowLimit;
            }

            // The values 0, 1 and 2 are cast directly to SPQueryThrottleOption. Any other value is
            // ignored and the default throttle mode stays.
            if (query.QueryThrottleOption == 0 || query.QueryThrottleOption == 1 || query.QueryThrottleOption == 2)
            {
                SPQueryThrottleOption queryThrottleOption = (SPQueryThrottleOption)query.QueryThrottleOption;
                oSiteQuery.QueryThrottleMode = queryThrottleOption;
            }

            try
            {
                // SPContext.Current is only available inside a SharePoint request, which is why
                // the class requires ASP.NET compatibility. Its web URL decides where the query
                // runs, and a missing context ends in the catch below.
                string siteUrl = SPContext.Current.Web.Url;
                if (String.IsNullOrEmpty(siteUrl))
                {
                    throw new Exception("SPContext.Current.Web.Url is empty");
                }

                DataTable oQueryResults = null;
                // The site and web are opened inside the elevated delegate so that they carry the
                // elevated identity; objects opened before the call would keep the caller's
                // rights. The result is passed out through the captured oQueryResults variable.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite elevatedSite = new SPSite(siteUrl))
                    using (SPWeb elevatedWeb = elevatedSite.OpenWeb())
                    {
                        oQueryResults = elevatedWeb.GetSiteData(oSiteQuery);
                    }
                });

                // A null result is replaced by an empty table because ConvertDatatableToXmlNode
                // throws ArgumentNullException on null.
                if (oQueryResults == null)
                {
                    oQueryResults = new DataTable();
                }

                return ConvertDatatableToXmlNode(oQueryResults);
            }
            catch (Exception oException)
            {
                LogManagement.WriteLine(oException.Message, LogLevel.ERROR, "Contoso Custom WCF");
                LogManagement.WriteLine(oException.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                // The logged stack trace is the original one. The trace of the exception rethrown
                // here starts at this line.
                throw oException;
            }
        }

        private string ConvertDatatableToXmlNode(System.Data.DataTable dt)
        {
            // Serialises the table inside a DataSet named QueryResultPack, with the schema written
            // inline before the rows. It returns the UTF-8 text without a byte-order mark and
            // trimmed of surrounding whitespace.
            if (dt == null)
            {
                throw new System.ArgumentNullException();
            }

            if (String.IsNullOrEmpty(dt.TableName))
            {
                // A table without a name is given QueryResult, so its rows are written as
                // QueryResult elements.
                dt.TableName = "QueryResult";
            }
            DataSet ds = new DataSet("QueryResultPack");
            // Adding the table makes ds its owning DataSet. A DataTable can belong to only one
            // DataSet at a time.
            ds.Tables.Add(dt);

            MemoryStream ms = null;
            XmlTextWriter xmlWriter = null;

            try
            {
                // Make the xmlwriter write utf-8.
                ms = new MemoryStream();
                // An XmlTextWriter using Encoding.UTF8 writes the UTF-8 preamble EF BB BF first,
                // and the check below strips it.
                xmlWriter = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
                ds.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);

                // The length is read after WriteXml has finished. Seek rewinds the stream because
                // writing left the position at the end.
                int count = (int)ms.Length;
                byte[] arr = new byte[count];
                ms.Seek(0, SeekOrigin.Begin);
                // Get byte[] from ms.        
                ms.Read(arr, 0, count);

                // trim BOM
                if ((arr[0] == 0xEF) && (arr[1] == 0xBB) && (arr[2] == 0xBF))
                {
                    // Dropping the first three bytes keeps the decoded string from starting with
                    // U+FEFF.
                    var lsBytes = new System.Collections.Generic.List<Byte>();
                    lsBytes.AddRange(arr);
                    lsBytes.RemoveRange(0, 3);
                    arr = lsBytes.ToArray();
                }
                string strOut = System.Text.Encoding.UTF8.GetString(arr).Trim();
                return strOut;
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Custom WCF");
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                throw e;
            }
            finally
            {
                // ms is closed only when xmlWriter was created. Closing an XmlTextWriter also
                // closes the stream it wraps.
                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                    ms.Close();
                    ms.Dispose();
                }
            }
        }

        public List<SPListField> GetListFieldsSchema(string spSiteURL, string spWebName, string listId, string listName, bool isIncludedHiddenFields)
        {
            // Returns null rather than an empty list when the URL is null, when both listId and
            // listName are null, or when anything fails while reading. This lets callers tell a
            // failure apart from a list with no matching fields.
            var lsListFields = new List<SPListField>();
            if (spSiteURL == null)
                return null;

            if (listId == null && listName == null)
                return null;

            SPWeb spWeb = null;
            try
            {
                using (SPSite spSite = new SPSite(spSiteURL))
                {
                    try
                    {
                        spWeb = spSite.OpenWeb(spWebName);
                        SPList spList = null;

                        // bisiness says: we should always to use listId if not empty.
                        if (listId != null && listId.Length > 0)
                        {
                            // listId takes precedence when it is non-empty. A badly formed id
                            // throws, and the method then returns null.
                            Guid guid = new Guid(listId);
                            spList = spWeb.Lists[guid];
                        }
                        else
                        {
                            spList = spWeb.Lists[listName];
                        }

                        if (spList != null)
                        {
                            SPFieldCollection spFieldCollection = spList.Fields;
                            foreach (SPField spField in spFieldCollection)
                            {
                                // Hidden fields are included only when isIncludedHiddenFields is
                                // true. Unlike GetListsByWebName, these are the list's own fields
                                // rather than fields per content type.
                                if (isIncludedHiddenFields || !spField.Hidden)
                                {
                                    SPListField spListField = new SPListField();
                                    spListField.FieldID = spField.Id.ToString();
                                    spListField.FieldName = spField.InternalName;
                                    spListField.FiledDisplayName = spField.Title;
                                    SPFieldType spFieldType = spField.Type;

                                    // Only six SharePoint types get their own label: Number maps
                                    // to Double, and both File and Attachments map to Byte. Every
                                    // other type, such as Text, Lookup or User, is reported as
                                    // String.
                                    switch (spFieldType)
                                    {
                                        case SPFieldType.Boolean:
                                            spListField.FieldType = "Boolean";
                                            break;
                                        case SPFieldType.Integer:
                                            spListField.FieldType = "Integer";
                                            break;
                                        case SPFieldType.DateTime:
                                            spListField.FieldType = "DateTime";
                                            break;
                                        case SPFieldType.Number:
                                            spListField.FieldType = "Double";
                                            break;
                                        case SPFieldType.File:
                                            spListField.FieldType = "Byte";
                                            break;
                                        case SPFieldType.Attachments:
                                            spListField.FieldType = "Byte";
                                            break;
                                        default:
                                            spListField.FieldType = "String";
                                            break;
                                    }
                                    lsListFields.Add(spListField);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogManagement.WriteLine(e.Message, LogLevel.ERROR, "Contoso Custom WCF");
                        LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                        // null replaces any partly filled list, so a caller never receives half a
                        // schema.
                        lsListFields = null;
                    }
                    finally
                    {
                        if (spWeb != null)
                        {
                            spWeb.Dispose();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManagement.WriteLine(e.StackTrace, LogLevel.ERROR, "Contoso Custom WCF");
                lsListFields = null;
            }

            return lsListFields;
        }

    }

    /// <summary>
    /// Carries the parts of an SPSiteDataQuery over the wire. QuerySiteData copies each member only
    /// when it is set, so empty strings and zeros mean "keep the default".
    /// </summary>
    [DataContract()]
    public class SiteDataQuery
    {
        [DataMember()]
        public string Lists { get; set; }

        [DataMember()]
        public string Query { get; set; }

        [DataMember()]
        public string ViewFields { get; set; }

        [DataMember()]
        public string Webs { get; set; }

        /// <summary>
        /// 0 leaves the row limit unset.
        /// </summary>
        [DataMember()]
        public uint RowLimit { get; set; }
        /// <summary>
        /// 0, 1 or 2 select an SPQueryThrottleOption value by number. Any other value is ignored.
        /// </summary>
        [DataMember()]
        public uint QueryThrottleOption { get; set; }
    }

    /// <summary>
    /// One list as returned by GetListsByWebName: its GUID as a string, its title, a computed group
    /// name, and its non-hidden content types.
    /// </summary>
    [DataContract()]
    public class SPTibcoList
    {
        [DataMember()]
        public string ListID { get; set; }

        [DataMember()]
        public string ListName { get; set; }

        [DataMember()]
        public String ListGroupName { get; set; }

        [DataMember()]
        public List<SPTibcoContentType> ContentTypes { get; set; }
    }

    /// <summary>
    /// One non-hidden content type: its id as a string, its name and group, and its non-hidden
    /// fields.
    /// </summary>
    [DataContract()]
    public class SPTibcoContentType
    {
        [DataMember()]
        public string ContentTypeID { get; set; }

        [DataMember()]
        public string ContentTypeName { get; set; }

        [DataMember()]
        public string ContentTypeGroup { get; set; }

        [DataMember()]
        public List<SPTibcoField> Fields { get; set; }
    }

    /// <summary>
    /// FieldName holds the internal name, and FieldType holds the name of the field's type
    /// definition.
    /// </summary>
    [DataContract()]
    public class SPTibcoField
    {
        [DataMember()]
        public string FieldID { get; set; }

        [DataMember()]
        public string FieldName { get; set; }

        [DataMember()]
        public string FieldType { get; set; }

        [DataMember()]
        public bool IsUse { get; set; }
    }

    /// <summary>
    /// One field as returned by GetListFieldsSchema. FieldType holds one of the labels Boolean,
    /// Integer, DateTime, Double, Byte or String.
    /// </summary>
    [DataContract()]
    public class SPListField
    {

        [DataMember()]
        public string FieldID { get; set; }

        [DataMember()]
        public string FieldName { get; set; }

        [DataMember()]
        public string FieldType { get; set; }

        [DataMember()]
        public string FiledDisplayName { get; set; }
        [DataMember()]
        public String FiledStaticName { get; set; }
    }

}
