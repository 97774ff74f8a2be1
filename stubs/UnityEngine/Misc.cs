// Unity engine stand-in: Debug, GUILayout, SystemInfo, Screen, Application, WWW/WWWForm, yield instructions, Animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Logs to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
    }

    /// <summary>Immediate-mode GUI controls; input comes from Host.GuiInput.</summary>
    public static class GUILayout
    {
        public static string TextField(string text) { return Host.GuiInput.TakeText(text); }
        public static bool Button(string text) { return Host.GuiInput.TakePress(text); }
        public static void Label(string text) { Host.GuiInput.Shown.Add(text); }
    }

    /// <summary>Facts about this machine.</summary>
    public static class SystemInfo
    {
        /// <summary>A stable id of this machine and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + Environment.ProcessorCount + "-core PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
    }

    /// <summary>The game's window: the host has none, so this is the default window size.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>The application's places.</summary>
    public static class Application
    {
        /// <summary>A writable folder: $UNITY_PERSISTENT_DATA_PATH, else &lt;temp&gt;/zillionaire-data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "zillionaire-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Fields of an HTTP form.</summary>
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>
    /// An HTTP form POST started at construction. A coroutine that yields it resumes when it is done
    /// (the host waits for the reply, so a request takes no game time).
    /// </summary>
    public sealed class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task task;

        public WWW(string url, WWWForm form)
        {
            task = Post(url, form);
        }

        private async Task Post(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage rsp = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
                {
                    if (!rsp.IsSuccessStatusCode) error = (int)rsp.StatusCode + " " + rsp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }

        internal void WaitDone() { task.Wait(); }
    }

    /// <summary>Yielded by a coroutine: resume after this many seconds of game time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Yielded by a coroutine: resume at the end of the frame.</summary>
    public sealed class WaitForEndOfFrame { }

    /// <summary>Placeholder animation: Play shows nothing; the clip's length can be set by a view.</summary>
    public class Animation : Component
    {
        public AnimationClip clip = new AnimationClip();

        public void Play(string animation)
        {
        }
    }

    /// <summary>Placeholder animation clip.</summary>
    public class AnimationClip : Object
    {
        public float length;
    }
}
