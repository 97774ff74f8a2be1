using System;

namespace TK
{
    /// <summary>
    /// An event sent at once. message is already a JSON value.
    /// </summary>
    public class SoloEvent
    {
        public string eventID;
        public DateTime start;
        public string message;
    }
}
