/*
 * Declares an event handler configuration service with no members of its own.
 */
namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class ConfigureEventHandlerService : IConfigureEventHandlerService
    {
    }
}
