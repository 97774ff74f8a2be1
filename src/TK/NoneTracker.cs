using System.Collections.Generic;

namespace TK
{
    /// <summary>
    /// The tracker in place before SetTracker: every call does nothing.
    /// </summary>
    public class NoneTracker : ITracker
    {
        public void OnEvent(string eventID, string message) { }
        public void OnEvent(string eventID, Dictionary<string, string> messages) { }
        public void OnEventBegin(string eventID, string message, string tag) { }
        public void OnEventEnd(string eventID, string tag) { }
        public void OnEventBegin(string eventID, Dictionary<string, string> messages, string tag) { }
        public void OnQuit() { }
    }
}
