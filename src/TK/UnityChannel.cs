/*
 * An IChannel whose send and close do nothing, so any content given to it is discarded.
 */
using UnityEngine;

namespace TK
{
    public class UnityChannel : IChannel
    {
        public UnityChannel() { }

        public void SendContent(string content) { }
        public void Close() { }
    }
}
