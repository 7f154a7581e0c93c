/*
 * Declares an empty helper class with no members.
 */
namespace Tibco.SharePointBW.Common
{
    public class UtilXMLHelper
    {
    }
}
