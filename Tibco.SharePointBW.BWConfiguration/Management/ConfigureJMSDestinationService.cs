/*
 * Declares a JMS destination configuration service with no members of its own.
 */
namespace Tibco.SharePointBW.BWConfiguration.Management
{
    class ConfigureJMSDestinationService : IConfigureJMSDestinationService
    {
    }
}
