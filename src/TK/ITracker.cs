using System.Collections.Generic;

namespace TK
{
    /// <summary>
    /// What TrackerAgent forwards to: solo events, begin/end pairs under a tag, and quit.
    /// </summary>
    public interface ITracker
    {
        void OnEvent(string eventID, string message);
        void OnEvent(string eventID, Dictionary<string, string> messages);
        void OnEventBegin(string eventID, string message, string tag);
        void OnEventEnd(string eventID, string tag);
        void OnEventBegin(string eventID, Dictionary<string, string> messages, string tag);
        void OnQuit();
    }
}
