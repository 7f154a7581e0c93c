/*
 * Sorts a SharePoint list into one of five catalog headings. The list's base type is checked
 * first, then its template refines generic lists and document libraries. Base types not handled
 * return null.
 */
using Microsoft.SharePoint;

namespace Tibco.SharePointBW.Common
{
    /**
     * sharePoint instance method
     */
    public class SharePointCommonHelper
    {
        /// <summary>
        /// These fields are the only non-null values GetListNameByCatalog returns.
        /// </summary>
        public static string Document_Libraries = "Document Libraries";
        public static string Picture_Libraries = "Picture Libraries";
        public static string Lists = "Lists";
        public static string Discussion_Boards = "Discussion Boards";
        public static string Surveys = "Surveys";

        /// <summary>
        /// For example, a picture library has base type DocumentLibrary and template
        /// PictureLibrary, so it returns "Picture Libraries". A discussion board on a generic base
        /// gives "Discussion Boards", and issue lists go under "Lists". Callers must handle null
        /// for any other base type.
        /// </summary>
        public static string GetListNameByCatalog(SPList spList)
        {
            SPListTemplateType templateType = spList.BaseTemplate;
            SPBaseType baseType = spList.BaseType;

            switch (baseType)
            {
                //generic SPList
                case SPBaseType.GenericList:
                    if (templateType == SPListTemplateType.DiscussionBoard)
                    {
                        return Discussion_Boards;
                    }
                    else
                    {
                        return Lists;
                    }
                case SPBaseType.DocumentLibrary:
                    if (templateType == SPListTemplateType.PictureLibrary)
                    {
                        return Picture_Libraries;
                    }
                    else
                    {
                        return Document_Libraries;
                    }
                case SPBaseType.DiscussionBoard:
                    return Discussion_Boards;
                case SPBaseType.Survey:
                    return Surveys;
                case SPBaseType.Issue:
                    return Lists;
                default:
                    return null;
            }
        }
    }
}
