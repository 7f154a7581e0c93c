/*
 * Holds shared string constants for event handling, connection factory kinds and result prefixes,
 * and returns the four supported event type names as a fresh list.
 */
using System;
using System.Collections.Generic;
using Tibco.SharePointBW.Common;

namespace Tibco.SharePointBW.WCF.Custom.Constants
{
    public class WCFConstants
    {
        public static string[] EVENT_TYPE_ARRAY = new string[] { "ItemAdded", "ItemUpdated", "ItemDeleted", "ItemDeleting" };

        public static string CONNECTION_FACTORY_TYPE_TOPIC = "Topic";
        public static string CONNECTION_FACTORY_TYPE_QUEUE = "Queue";

        public static String SUCESS_PREFIX = "Success";
        public static String FAILED_PREFIX = "Failed:";

        public static String WCFCUSTOMWFSERVICENAME = TibcoAppName.WCF;

        /// <summary>
        /// Copies the array into a new list on each call, so callers can change the result without
        /// touching EVENT_TYPE_ARRAY.
        /// </summary>
        public static List<string> GetAllEventTypes()
        {
            List<string> l = new List<string>();
            for (int i = 0; i < EVENT_TYPE_ARRAY.Length; i++)
            {
                l.Add(EVENT_TYPE_ARRAY[i]);
            }
            return l;
        }
    }
}
