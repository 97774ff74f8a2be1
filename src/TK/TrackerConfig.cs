/*
 * Holds process-wide tracking settings in static fields: a set of disabled event IDs and a stored
 * UUID string.
 */
using System;
using System.Collections.Generic;

namespace TK
{
    public static class TrackerConfig
    {
        private static string uuid;
        /// <summary>
        /// A set, so disabling an ID twice and then enabling it once leaves it enabled.
        /// </summary>
        private static HashSet<string> disableEvents = new HashSet<string>();
        public static bool IsDisable(string eventID)
        {
            return disableEvents.Contains(eventID);
        }
        public static void Disable(string eventID)
        {
            disableEvents.Add(eventID);
        }
        public static void Enable(string eventID)
        {
            disableEvents.Remove(eventID);
        }
        public static string GetUUID()
        {
            return uuid;
        }
        public static void SetUUID(string _uuid)
        {
            uuid = _uuid;
        }
    }
}
