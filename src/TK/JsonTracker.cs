/*
 * Turns tracking calls into one JSON object per record and hands each finished record to an
 * IChannel as a single string. Solo events are serialized and sent at once. A begin call only
 * stores a duration event in pairEvents under its eventID and tag; the matching end call stamps
 * its end time, serializes it and sends it. Every record carries the operating system, the login
 * module's UUID, the eventID, timestamps and a content field that already holds JSON text, either
 * a quoted string or a flat object built from a dictionary.
 */
using System;
using System.Collections.Generic;

namespace TK
{
    //非线程安全的
    //此Tracker输出的json不是严格的json格式，
    //而是一行一事件的json，比如xxxx1和xxxxx2是两行json
    public class JsonTracker : ITracker
    {
        private IChannel channel;
        /// <summary>
        /// The outer key is the eventID and the inner key is the tag given to begin and end, so one
        /// eventID can have several open durations at once, such as update1 and update2. Inner maps
        /// stay registered after their last tag ends and are reused by later begins.
        /// </summary>
        private Dictionary<string, Dictionary<string, TK.DurationEvent>> pairEvents = new Dictionary<string, Dictionary<string, TK.DurationEvent>>();
        public JsonTracker(IChannel channel)
        {
            // A null channel is rejected here, so every send below can call the channel directly.
            if (channel == null)
            {
                throw new NullReferenceException("channel cannot be null");
            }
            this.channel = channel;
        }
        private static string Now()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("\"tick\":\"").Append(DateTime.Now.ToString()).Append("\",");
            return sb.ToString();
        }
        private static string ToJson(DurationEvent durationEvent)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            DateTime now = DateTime.Now;
            // content is appended without quotes because callers already store it as JSON text;
            // start and end are written with DateTime.ToString(), in the current culture's default
            // format, inside quotes.
            sb.Append("{")
                .Append("\"system\":\"").Append(UnityEngine.SystemInfo.operatingSystem).Append("\",")
                .Append("\"uuid\":\"").Append(PlatformLoginModule.Instance().GetUUID()).Append("\",")
                .Append("\"eventID\":\"").Append(durationEvent.eventID).Append("\",")
                .Append("\"start\":\"").Append(durationEvent.start.ToString()).Append("\",")
                .Append("\"end\":\"").Append(durationEvent.end.ToString()).Append("\",")
                .Append("\"content\":").Append(durationEvent.content).Append("}");
            return sb.ToString();
        }
        private static string ToJson(SoloEvent soloEvent)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{")
                .Append("\"system\":\"").Append(UnityEngine.SystemInfo.operatingSystem).Append("\",")
                .Append("\"uuid\":\"").Append(PlatformLoginModule.Instance().GetUUID()).Append("\",")
                .Append("\"eventID\":\"").Append(soloEvent.eventID).Append("\",")
                .Append("\"start\":\"").Append(soloEvent.start.ToString()).Append("\",")
                .Append("\"content\":").Append(soloEvent.message).Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// Escapes text for a JSON string: quotes, backslashes and control characters such as a
        /// newline, so each record stays valid and on one line.
        /// </summary>
        private static string Escape(string text)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c == '"' || c == '\\')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c < ' ')
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Builds a flat object with every key and value quoted and escaped. The trailing comma is
        /// removed only when at least one pair was written, so an empty map gives {}. Example:
        /// {"a":"1","b":"2"}.
        /// </summary>
        private static string ToJson(Dictionary<string, string> map)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("{");
            foreach (KeyValuePair<string, string> kv in map)
            {
                sb.Append("\"").Append(Escape(kv.Key)).Append("\":\"").Append(Escape(kv.Value)).Append("\",");
            }
            if (map.Count > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append("}");
            return sb.ToString();
        }
        public void OnEvent(string eventID, string message)
        {
            SoloEvent e = new SoloEvent();
            e.eventID = eventID;
            e.start = DateTime.Now;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Quotes and escapes the plain text so it becomes a JSON string for the unquoted
            // "content" field.
            sb.Append("\"").Append(Escape(message)).Append("\"");
            e.message = sb.ToString();
            channel.SendContent(ToJson(e));
        }
        public void OnEvent(string eventID, System.Collections.Generic.Dictionary<string, string> messages)
        {
            SoloEvent e = new SoloEvent();
            e.eventID = eventID;
            e.start = DateTime.Now;
            // The dictionary becomes a flat JSON object, so this record's content is an object
            // rather than a string, e.g. {"from":"to"}.
            e.message = ToJson(messages);
            channel.SendContent(ToJson(e));
        }
        private void OnBegin(string eventID, string content, string tag)
        {
            Dictionary<string, TK.DurationEvent> map;
            // A duplicate tag under the same eventID throws before anything is stored, so the open
            // event keeps its original start time; the same tag under a different eventID is
            // allowed.
            if (pairEvents.TryGetValue(eventID, out map)) //两层字典，检查有没有
            {
                if (map.ContainsKey(tag))
                {
                    throw new System.ArgumentException(tag + " already in use");
                }
            }
            else //否则新开一个eventid下面插入
            {
                map = new Dictionary<string, TK.DurationEvent>();
                pairEvents.Add(eventID, map);
            }
            DurationEvent e = new DurationEvent();
            e.eventID = eventID;
            // Only the start is taken now; end stays unset until OnEventEnd fills it.
            e.start = DateTime.Now;
            e.content = content;
            map.Add(tag, e);
        }
        public void OnEventBegin(string eventID, string message, string tag)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Wrapped in quotes as in OnEvent, so the stored content is already a JSON string when
            // the end call serializes it.
            sb.Append("\"").Append(Escape(message)).Append("\"");
            OnBegin(eventID, sb.ToString(), tag);
        }
        public void OnEventEnd(string eventID, string tag)
        {
            Dictionary<string, TK.DurationEvent> map;
            // An unknown tag under a known eventID and an eventID that was never begun throw
            // different ArgumentException messages, and neither case sends anything.
            if (pairEvents.TryGetValue(eventID, out map))
            {
                DurationEvent e;
                // The end time is set just before serializing, and removing the tag afterwards
                // lets the same tag be begun again.
                if (map.TryGetValue(tag, out e))
                {
                    e.end = DateTime.Now;
                    channel.SendContent(ToJson(e));
                    map.Remove(tag);
                }
                else
                {
                    throw new System.ArgumentException("event not pair " + eventID + ":" + tag);
                }
            }
            else
            {
                throw new System.ArgumentException("event not begin but end called : " + eventID);
            }
        }
        public void OnEventBegin(string eventID, System.Collections.Generic.Dictionary<string, string> messages, string tag)
        {
            OnBegin(eventID, ToJson(messages), tag);
        }
        public void OnQuit()
        {
            // Only the channel is closed; durations begun but never ended stay in pairEvents and
            // are not sent.
            channel.Close();
        }
    }
}
