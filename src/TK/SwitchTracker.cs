/*
 * Wraps another ITracker and drops every event call whose eventID TrackerConfig reports as
 * disabled, forwarding the rest unchanged; OnQuit is always forwarded.
 */
using System;
using System.Collections.Generic;

namespace TK
{
    //开关，禁用某些事件id，默认都开启
    //线程不安全
    public class SwitchTracker : ITracker
    {
        /// <summary>
        /// Set once in the constructor, which rejects null, so the forwarding calls below never see
        /// a null target.
        /// </summary>
        private ITracker internalTracker;
        public SwitchTracker(ITracker tracker)
        {
            if (tracker == null)
            {
                throw new NullReferenceException("SwitchTracker,input cannot be null");
            }
            internalTracker = tracker;
        }
        public void OnEvent(string eventID, string message)
        {
            if (TrackerConfig.IsDisable(eventID))
            {
                return;
            }
            internalTracker.OnEvent(eventID, message);
        }
        public void OnEvent(string eventID, System.Collections.Generic.Dictionary<string, string> messages)
        {
            if (TrackerConfig.IsDisable(eventID))
            {
                return;
            }
            internalTracker.OnEvent(eventID, messages);
        }
        public void OnEventBegin(string eventID, string message, string tag)
        {
            if (TrackerConfig.IsDisable(eventID))
            {
                return;
            }
            internalTracker.OnEventBegin(eventID, message, tag);
        }
        /// <summary>
        /// The check runs again at end time, so an eventID should not be enabled or disabled
        /// between a begin and its end: a begin skipped while disabled, followed by an end after
        /// enabling, reaches the inner tracker unmatched, and JsonTracker answers that with an
        /// exception.
        /// </summary>
        public void OnEventEnd(string eventID, string tag)
        {
            if (TrackerConfig.IsDisable(eventID))
            {
                return;
            }
            internalTracker.OnEventEnd(eventID, tag);
        }
        public void OnEventBegin(string eventID, System.Collections.Generic.Dictionary<string, string> messages, string tag)
        {
            if (TrackerConfig.IsDisable(eventID))
            {
                return;
            }
            internalTracker.OnEventBegin(eventID, messages, tag);
        }
        public void OnQuit()
        {
            internalTracker.OnQuit();
        }
    }
}
