using System;
using System.Collections.Generic;
using System.Threading;

namespace TK
{
    //非线程安全的
    public class TimerChannel : IChannel
    {
        private int interval;
        private IChannel internalChannel;
        /// <summary>
        /// Two buffers are swapped under the lock. The callback can then send a batch without
        /// holding that lock, while SendContent keeps adding to the other list.
        /// </summary>
        private List<string> sendingContents = new List<string>();
        private List<string> waitingContents = new List<string>();
        private System.Threading.Timer timer;
        private System.Object mutex = new System.Object();
        // Held while a batch is sent, so a tick or Close waits for the previous batch to finish.
        private System.Object sendMutex = new System.Object();

        public TimerChannel(int interval, IChannel channel)
        {
            if (interval <= 0)
            {
                throw new ArgumentException("Timer Channel time interval must be larger than 0");
            }
            if (channel == null)
            {
                throw new NullReferenceException("Timer Channel's internal channel cannot be null");
            }
            this.interval = interval;
            this.internalChannel = channel;
            // The callback runs on a thread-pool thread: first after interval ms, then every
            // interval ms.
            this.timer = new System.Threading.Timer(TimerCallback, null, interval, interval);
        }

        public void SendContent(string content)
        {
            lock (mutex)
            {
                waitingContents.Add(content);
            }
        }

        public void TimerCallback(object state)
        {
            lock (sendMutex)
            {
                lock (mutex)
                {
                    // When nothing is waiting, no swap happens and nothing is sent.
                    if (waitingContents.Count == 0)
                    {
                        return;
                    }
                    var tmp = waitingContents;
                    waitingContents = sendingContents;
                    sendingContents = tmp;
                }
                // This runs outside mutex, so the inner channel is called from the timer thread.
                foreach (var content in sendingContents)
                {
                    internalChannel.SendContent(content);
                }
                sendingContents.Clear();
            }
        }

        public void Close()
        {
            // Stops further ticks, waits for a batch still being sent, pushes whatever is still
            // waiting to the inner channel, then closes it.
            timer.Dispose();
            lock (sendMutex)
            lock (mutex)
            {
                foreach (var content in waitingContents)
                {
                    internalChannel.SendContent(content);
                }
                waitingContents.Clear();
            }
            internalChannel.Close();
        }
    }

}
