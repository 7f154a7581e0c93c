/*
 * Holds shared strings and string arrays that fill the configuration drop-downs, mark operation
 * modes, name the home tab pages and build the event-handler assembly reference. Most arrays put a
 * placeholder entry (SELECTED_ALL or NOT_SELECTED_NAME) at index 0, ahead of the real choices.
 * GetAllEventTypes depends on that layout and skips index 0. All fields are public static and not
 * readonly, so any code can reassign them at runtime and every later reader sees the change.
 */
using System;
using System.Collections.Generic;
using Tibco.SharePointBW.WCF.Custom.EMS;

namespace Tibco.SharePointBW.BWConfiguration.Management
{
    public class ConstantsBWConfiguration
    {

        public static string STR_YES="Yes";
        public static string STR_NO = "No";

        #region Activity Name

        public static string NOTIFICATION_ACTIVITY_NM = "Event Hanlder";
        public static string REFRESH_DATA_ACTIVITY_NM = "Refresh Data";

        #endregion
        #region Event Type

        public static string NOT_SELECTED_NAME= "----------Select----------";
        public static string SELECTED_ALL = "----------Select All----------";
        /// <summary>
        /// Index 0 is the select-all placeholder, and the real event types start at index 1.
        /// </summary>
        public static string[] EVENT_TYPE_ARRAY = new string[]
        {
            SELECTED_ALL,
            "ItemAdded",
            "ItemUpdated",
            "ItemDeleted",
            "ItemDeleting"
        };

        /// <summary>
        /// All Event type list 
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllEventTypes()
        {
            
            List<string> allTypeList = new List<string>();
            // Starting at 1 drops the placeholder. With the current five entries the result is
            // ItemAdded, ItemUpdated, ItemDeleted and ItemDeleting. Each call builds a new list,
            // so callers can change it without touching the array.
            for (int j = 1; j < EVENT_TYPE_ARRAY.Length;j++ )
            {
                allTypeList.Add(EVENT_TYPE_ARRAY[j]);
            }

            return allTypeList;
        }
        

        public static string REGISTER_EVENT_TYPE = "registerEventType";
        public static string UNREGISTER_EVENT_TYPE = "unregisterEventType";

        #endregion


        public static string[] USE_DEFAULT_CONFIGURATION_ARRAY = new string[] {
            "YES",
            "NO"
        };

        public static string[] EVENT_HANDLE_ACTION_ARRAY = { 
            NOT_SELECTED_NAME,
            "Bind Event Handler",
            "Unbind Event Handler"
        };
        #region  JMS Destination menu

        public static string[] JNDI_CONTEXT_FACTORY_ARRAY = new string[] { 
            "com.tibco.tibjms.naming.TibjmsInitialContextFactory"
        };
        public static string CONNECTION_FACTORY_TYPE_TOPIC = "Topic";
        public static string CONNECTION_FACTORY_TYPE_QUEUE = "Queue";
        public static string[] CONNECTION_FACTORY_TYPE = new string[] { 
            SELECTED_ALL,
            CONNECTION_FACTORY_TYPE_TOPIC,
            CONNECTION_FACTORY_TYPE_QUEUE
        };

        #endregion

        #region notification_info table data

        /// <summary>
        /// This array lines up by index with NOTIFICATION_EVENT_TYPE_DRP_VALUE: entry i here is the
        /// display text for entry i there, and both have the placeholder at index 0.
        /// </summary>
        public static string[] NOTIFICATION_EVENT_TYPE_DRP_NAME = new string[] { 
                    SELECTED_ALL,
                    "Event Handler",
                    "Refresh Data"
        };
        public static string[] NOTIFICATION_EVENT_TYPE_DRP_VALUE = new string[] { 
                    SELECTED_ALL,
                    EMSConfig.NOTIFICATION_TYPE_EVENT_HANDLER,
                    EMSConfig.NOTIFICATION_TYPE_REFRESH_DATA
        };

        #endregion

        #region operation Type

        /// <summary>
        /// The four operation values are plain lowercase strings, so any comparison against them
        /// must match exactly.
        /// </summary>
        public static string OPERATION_TYPE_VIEW = "view";
        public static string OPERATION_TYPE_ADD = "add";
        public static string OPERATION_TYPE_UPDATE = "update";
        public static string OPERATION_TYPE_DELETE = "delete";

        #endregion

        #region
        /// <summary>
        /// event handler info
        /// </summary>
        public static string EVENT_HANDLER_ASSEMBLE_NAME_HEAD = "Tibco.SharePointBW.EventHandler, Version=";
        /// <summary>
        /// HEAD, then a version string, then TAIL together form a full assembly name, which goes
        /// with EVENT_HANDLER_CLASS_NAME to identify the handler type.
        /// </summary>
        public static string EVENT_HANDLER_ASSEMBLE_NAME_TAIL = ", Culture=neutral, PublicKeyToken=0d50a7099c2683c2";
        public static string EVENT_HANDLER_CLASS_NAME = "Tibco.SharePointBW.EventHandler.TibcoEventHandler4ListItem";

        #endregion


        #region tab key setting
        /// <summary>
        /// All the home page tab key defined here
        /// </summary>
        public static string TAB_PAGE_JMS_CONFIG = "tpEMSConf";
        /// <summary>
        /// These values are tab page keys; a key that matches no tab page name finds nothing.
        /// </summary>
        public static string TAB_PAGE_JMS_DESTINATION = "tpJMSDestination";

        public static string TAB_PAGE_EVENT_HANDLER = "tpRegisterEventHandler";
        #endregion


    }
}
