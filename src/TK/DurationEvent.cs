using System;

namespace TK
{
    /// <summary>
    /// A timed event, held from its begin until its end. content is already a JSON value.
    /// </summary>
    public class DurationEvent
    {
        public string eventID;
        public DateTime start;
        public DateTime end;
        public string content;
    }
}
