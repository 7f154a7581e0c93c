/*
 * Maps a SharePoint list to a display group name from its BaseType and BaseTemplate. It returns an
 * empty string for hidden lists, for the Unused base type, and after logging any exception.
 */
using System;
using Microsoft.SharePoint;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.ListAccess
{
    class ListGroupTools
    {
        private static String GP_DOC_LIB_NM = "Document Libraries";
        private static String GP_PIC_LIB_NM = "Picture Libraries";
        private static String GP_LIST_NM = "Lists";
        private static String GP_DISSCUS_BRD_NM = "Discussion Boards";
        private static String GP_SURVEY_NM = "Surveys";

        /// <summary>
        /// Document libraries map to "Picture Libraries" when their template is PictureLibrary and
        /// to "Document Libraries" otherwise. GenericList and any base type without its own case
        /// map to "Discussion Boards" for the DiscussionBoard template and to "Lists" otherwise.
        /// Survey maps to "Surveys", DiscussionBoard to "Discussion Boards", and Issue to "Lists".
        /// </summary>
        public static String calGroupNameByTemplateAndBaseType(SPList spList)
        {
            try
            {
                // Both locals keep their initial values, so every condition below that starts with
                // !bExistDefineforBTid holds, and the result depends only on BaseType and
                // BaseTemplate.
                bool bExistDefineforBTid = false; //whether it is defined in policy by btid
                SPListTemplateType templateBTid = SPListTemplateType.InvalidType;

                // Hidden lists get no group.
                if (spList.Hidden)
                {
                    return "";
                }

                SPListTemplateType iTemplateType = spList.BaseTemplate;
                SPBaseType spBaseType = spList.BaseType;

                switch (spBaseType)
                {
                    case SPBaseType.DocumentLibrary:
                        if (iTemplateType == SPListTemplateType.PictureLibrary)
                        {
                            if (!bExistDefineforBTid || templateBTid == SPListTemplateType.PictureLibrary)
                            {
                                return GP_PIC_LIB_NM;
                            }
                            else
                            {
                                return "";
                            }
                        }
                        else
                        {
                            if (!bExistDefineforBTid || templateBTid != SPListTemplateType.PictureLibrary)
                            {
                                return GP_DOC_LIB_NM;
                            }
                            else
                            {
                                return "";
                            }
                        }
                    case SPBaseType.GenericList:
                    // C# matches case labels regardless of their order, so the Unused, Survey,
                    // DiscussionBoard and Issue cases below still take precedence over default.
                    default:
                        if (iTemplateType == SPListTemplateType.DiscussionBoard)
                        {
                            if (!bExistDefineforBTid || templateBTid == SPListTemplateType.DiscussionBoard)
                            {
                                return GP_DISSCUS_BRD_NM;
                            }
                            else
                            {
                                return "";
                            }
                        }
                        else
                        {
                            if (!bExistDefineforBTid || templateBTid != SPListTemplateType.DiscussionBoard)
                            {
                                return GP_LIST_NM;
                            }
                            else
                            {
                                return "";
                            }
                        }
                    case SPBaseType.Unused:
                        return "";
                    case SPBaseType.Survey:
                        return GP_SURVEY_NM;
                    case SPBaseType.DiscussionBoard:
                        return GP_DISSCUS_BRD_NM;
                    case SPBaseType.Issue:
                        if (!bExistDefineforBTid || templateBTid != SPListTemplateType.DiscussionBoard)
                        {
                            return GP_LIST_NM;
                        }
                        return "";
                }
            }
            catch (Exception ex)
            {
                Common.LogManagement.WriteLine(ex.Message,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
                Common.LogManagement.WriteLine(ex.StackTrace,
                    Common.LogLevel.ERROR,
                    "TIBCO Custom WCF");
            }

            // Reached only after an exception has been caught and logged, since every switch
            // branch returns.
            return "";
        }
    }
}
