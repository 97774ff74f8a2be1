using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace zillionaire.common
{
    /// <summary>
    /// The TCP channel to the game server. A background thread reads the server's messages into a
    /// queue; DispatchMessages, called each frame on the main thread, hands them to Logic in order.
    /// </summary>
    public class Net
    {
        private static Net instance;
        private readonly Queue<object> received = new Queue<object>();
        private TcpClient client;
        private NetworkStream stream;

        public static Net Instance()
        {
            if (instance == null)
            {
                instance = new Net();
            }
            return instance;
        }

        /// <summary>
        /// Connects to ip:port, closing any earlier connection first. A failure is logged.
        /// </summary>
        public void Connect(string ip, int port)
        {
            Close();
            try
            {
                client = new TcpClient(ip, port);
            }
            catch (SocketException e)
            {
                Debug.LogError("Connect to " + ip + ":" + port + " failed: " + e.Message);
                return;
            }
            stream = client.GetStream();
            NetworkStream s = stream;
            new Thread(() => Receive(s)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Sends a protocol message with its id. Without a connection it is logged and dropped.
        /// </summary>
        public void SendChannelMessage(object message, int protocolType)
        {
            if (stream == null)
            {
                Debug.LogError("Not connected: " + message.GetType().Name + " not sent");
                return;
            }
            MessageCodec.Write(stream, message, protocolType);
        }

        /// <summary>
        /// Hands every message received so far to Logic.
        /// </summary>
        public void DispatchMessages()
        {
            while (true)
            {
                object message;
                lock (received)
                {
                    if (received.Count == 0)
                    {
                        return;
                    }
                    message = received.Dequeue();
                }
                Logic.Instance().OnReceive(message);
            }
        }

        public void Close()
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            stream = null;
            lock (received)
            {
                received.Clear();
            }
        }

        private void Receive(NetworkStream s)
        {
            try
            {
                while (true)
                {
                    object message = MessageCodec.Read(s);
                    lock (received)
                    {
                        received.Enqueue(message);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (System.ObjectDisposedException)
            {
            }
        }
    }
}
