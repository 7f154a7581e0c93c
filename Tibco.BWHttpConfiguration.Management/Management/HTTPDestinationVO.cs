/*
 * Settable record for one notification target: web application, webs, list, EMS server,
 * destination, event type and notification type. Every value is a string, and nothing is validated
 * or defaulted.
 */
namespace Tibco.SharePointBW.BWConfiguration.Management
{
    /// <summary>
    /// GetOperationNamesByList creates one of these for each operation row it returns. It fills
    /// only WebName, ListGUID, EventTypeID and NotificationTypeID, so all other properties stay
    /// null in that path.
    /// </summary>
    public class HTTPDestinationVO
    {
        private string webApplicationName;

        public string WebApplicationName
        {
            get { return webApplicationName; }
            set { webApplicationName = value; }
        }
        private string webApplicationID;

        public string WebApplicationID
        {
            get { return webApplicationID; }
            set { webApplicationID = value; }
        }
        private string rootWeb;

        public string RootWeb
        {
            get { return rootWeb; }
            set { rootWeb = value; }
        }
        private string rootWebName;

        public string RootWebName
        {
            get { return rootWebName; }
            set { rootWebName = value; }
        }
        /// <summary>
        /// As filled by GetOperationNamesByList, this is a slash followed by SPWeb.Name, so a web
        /// named hr gives "/hr".
        /// </summary>
        private string webName;

        public string WebName
        {
            get { return webName; }
            set { webName = value; }
        }
        private string webGUID;

        public string WebGUID
        {
            get { return webGUID; }
            set { webGUID = value; }
        }
        private string listName;

        public string ListName
        {
            get { return listName; }
            set { listName = value; }
        }
        /// <summary>
        /// Set from SPList.ID.ToString(), so it holds the default GUID string format.
        /// </summary>
        private string listGUID;

        public string ListGUID
        {
            get { return listGUID; }
            set { listGUID = value; }
        }

        private string emsServerURL;

        public string EmsServerURL
        {
            get { return emsServerURL; }
            set { emsServerURL = value; }
        }

        private string destinationName;

        public string DestinationName
        {
            get { return destinationName; }
            set { destinationName = value; }
        }

        private string eventTypeName;

        public string EventTypeName
        {
            get { return eventTypeName; }
            set { eventTypeName = value; }
        }

        /// <summary>
        /// Holds the SPEventReceiverType name, such as "ItemAdded", for event-handler rows and null
        /// for refresh rows.
        /// </summary>
        private string eventTypeID;

        public string EventTypeID
        {
            get { return eventTypeID; }
            set { eventTypeID = value; }
        }

        private string notificationTypeName;

        public string NotificationTypeName
        {
            get { return notificationTypeName; }
            set { notificationTypeName = value; }
        }

        /// <summary>
        /// Set to the literal "Event Handler" or "Refresh Data", the same text shown in the fourth
        /// column of the matching operation row.
        /// </summary>
        private string notificationTypeID;

        public string NotificationTypeID
        {
            get { return notificationTypeID; }
            set { notificationTypeID = value; }
        }
        
    }
}
