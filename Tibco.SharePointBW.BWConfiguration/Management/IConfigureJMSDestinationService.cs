namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// Declares no members; the form only stores an instance of this type.
    /// </summary>
    public interface IConfigureJMSDestinationService
    {
    }
}
