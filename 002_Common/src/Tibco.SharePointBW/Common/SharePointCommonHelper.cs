using Microsoft.SharePoint;

namespace Tibco.SharePointBW.Common
{
    /**
     * sharePoint instance method
     */
    public class SharePointCommonHelper
    {
        public static string Document_Libraries = "Document Libraries";
        public static string Picture_Libraries = "Picture Libraries";
        public static string Lists = "Lists";
        public static string Discussion_Boards = "Discussion Boards";
        public static string Surveys = "Surveys";

        public static string GetListNameByCatalog(SPList spList)
        {
            SPListTemplateType templeteType = spList.BaseTemplate;
            SPBaseType baseTypeType = spList.BaseType;

            switch (baseTypeType)
            {
                //generic SPList
                case SPBaseType.GenericList:
                    if (templeteType == SPListTemplateType.DiscussionBoard)
                    {
                        return Discussion_Boards;
                    }
                    else
                    {
                        return Lists;
                    }
                case SPBaseType.DocumentLibrary:
                    if (templeteType == SPListTemplateType.PictureLibrary)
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
