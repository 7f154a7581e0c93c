/*
 * Holds one JMS destination's details as plain strings: web application, root web, web, list, EMS
 * server URL, destination name, notification type and connection factory type. Each property reads
 * or writes its own field directly.
 */
namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class JMSDestinationVO
    {
        /// <summary>
        /// Every field starts as null until assigned. GUIDs and IDs are kept as strings, so nothing
        /// here parses or checks their format; a malformed value is stored and returned unchanged.
        /// </summary>
        private string
        webApplicationName,
        webApplicationID,
        rootWeb,
        rootWebName,
        webName,
        webGUID,
        listName,
        listGUID,
        emsServerURL,
        destinationName,
        notificationTypeName,
        notificationTypeID,
        connectionFactoryType
        ;

        public string WebApplicationName { get { return webApplicationName; } set { webApplicationName = value; } }
        public string WebApplicationID { get { return webApplicationID; } set { webApplicationID = value; } }

        public string RootWeb { get { return rootWeb; } set { rootWeb = value;  } }

        public string RootWebName { get {  return rootWebName; } set { rootWebName = value; } }

        public string WebName { get { return webName; } set { webName = value; } }
        public string WebGUID { get { return webGUID; } set { webGUID = value; } }
        public string ListName { get { return listName; } set { listName = value; } }
        public string ListGUID { get { return listGUID; } set { listGUID = value; } }
        public string EmsServerURL { get { return emsServerURL; } set { emsServerURL = value; } }
        public string DestinationName { get { return destinationName; } set { destinationName = value; } }
        public string NotificationTypeName { get { return notificationTypeName; } set { notificationTypeName = value; } }
        /// <summary>
        /// The notification type has a separate display name and ID, and nothing here keeps the two
        /// consistent.
        /// </summary>
        public string NotificationTypeID { get { return notificationTypeID; } set { notificationTypeID = value; } }
        public string ConnectionFactoryType { get { return connectionFactoryType; } set { connectionFactoryType = value; } }

    }
}
