/*
 * A static entry point that forwards every event call to one replaceable ITracker, and passes
 * enable and disable requests for event IDs to TrackerConfig.
 */
namespace TK
{
    public static class TrackerAgent
    {
        /// <summary>
        /// Starts as a NoneTracker, so calls made before SetTracker still have a target.
        /// </summary>
        private static ITracker internalTracker = new NoneTracker();

        public static void SetTracker(ITracker tracker)
        {
            // A null tracker is ignored and the current one is kept, so internalTracker is never
            // null.
            if (tracker != null)
            {
                internalTracker = tracker;
            } 
        }
        //solo event
        public static void OnEvent(string eventID, string message)
        {
            internalTracker.OnEvent(eventID, message);
        }
        public static void OnEvent(string eventID, System.Collections.Generic.Dictionary<string, string> messages)
        {
            internalTracker.OnEvent(eventID, messages);
        }
        //duration event, with begin and end
        public static void OnEventBegin(string eventID, string message, string tag)
        {
            internalTracker.OnEventBegin(eventID, message, tag);
        }
        public static void OnEventEnd(string eventID, string tag)
        {
            internalTracker.OnEventEnd(eventID, tag);
        }
        public static void OnEventBegin(string eventID, System.Collections.Generic.Dictionary<string, string> messages, string tag)
        {
            internalTracker.OnEventBegin(eventID, messages, tag);
        }
        public static void OnQuit()
        {
            internalTracker.OnQuit();
        }
        public static void Disable(string eventID)
        {
            // This only changes the shared set in TrackerConfig; it takes effect where a tracker
            // checks that set, such as SwitchTracker.
            TrackerConfig.Disable(eventID);
        }
        public static void Enable(string eventID)
        {
            TrackerConfig.Enable(eventID);
        }
    }
}
