/*
 * Exercises the TK tracking stack: the static TrackerAgent that forwards to one installed tracker,
 * SwitchTracker that drops disabled ids, JsonTracker that turns records into JSON lines for a
 * channel, and TimerChannel that batches content on a timer. Rec stands in for both the tracker
 * and the channel, so each test can compare the exact call sequence. TrackerAgent and its disabled
 * ids are static, so tests that change them put them back before ending. The last tests run Sample
 * and TrackerSender through the engine host, one of them against a local HTTP listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using TK;
using Xunit;

public class TkTests
{
    // Records what reaches it, as a tracker or as a channel.
    class Rec : ITracker, IChannel
    {
        /// <summary>
        /// Each add locks Calls, because TimerChannel can call in from its timer thread.
        /// </summary>
        public List<string> Calls = new List<string>();
        void Add(string s) { lock (Calls) Calls.Add(s); }
        public void OnEvent(string id, string m) { Add("event " + id + " " + m); }
        public void OnEvent(string id, Dictionary<string, string> d) { Add("map " + id); }
        public void OnEventBegin(string id, string m, string t) { Add("begin " + id + " " + t); }
        public void OnEventEnd(string id, string t) { Add("end " + id + " " + t); }
        public void OnEventBegin(string id, Dictionary<string, string> d, string t) { Add("mapbegin " + id + " " + t); }
        public void OnQuit() { Add("quit"); }
        public void SendContent(string c) { Add(c); }
        public void Close() { Add("close"); }
    }

    // Records each content, then holds the sending thread until the gate opens.
    class Held : IChannel
    {
        public Rec Rec = new Rec();
        public ManualResetEventSlim Gate = new ManualResetEventSlim();
        /// <summary>
        /// Waits after recording, so a test can tell which contents were handed over while the send
        /// is still blocked.
        /// </summary>
        public void SendContent(string c) { Rec.SendContent(c); Gate.Wait(); }
        public void Close() { }
    }

    static Dictionary<string, string> Map() { return new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }; }

    [Fact]
    public void TrackerAgent_forwards_to_the_installed_tracker_and_ignores_null()
    {
        Rec rec = new Rec();
        TrackerAgent.SetTracker(rec);
        // Null is ignored, so rec stays installed.
        TrackerAgent.SetTracker(null);
        TrackerAgent.OnEvent("e", "m");
        TrackerAgent.OnEvent("e", Map());
        TrackerAgent.OnEventBegin("e", "m", "t");
        TrackerAgent.OnEventEnd("e", "t");
        TrackerAgent.OnEventBegin("e", Map(), "t");
        TrackerAgent.OnQuit();
        // Puts a no-op tracker back so that later tests don't feed rec.
        TrackerAgent.SetTracker(new NoneTracker());
        Assert.Equal(new[] { "event e m", "map e", "begin e t", "end e t", "mapbegin e t", "quit" }, rec.Calls);
    }

    [Fact]
    public void SwitchTracker_drops_disabled_ids_but_not_quit()
    {
        Rec rec = new Rec();
        SwitchTracker s = new SwitchTracker(rec);
        // Disabled ids live on TrackerAgent, not on the SwitchTracker instance.
        TrackerAgent.Disable("off");
        s.OnEvent("off", "m");
        s.OnEvent("off", Map());
        s.OnEventBegin("off", "m", "t");
        s.OnEventEnd("off", "t");
        s.OnEventBegin("off", Map(), "t");
        s.OnEvent("on", "m");
        s.OnQuit();
        // Re-enabling restores the global state and lets the id through again.
        TrackerAgent.Enable("off");
        s.OnEvent("off", "again");
        Assert.Equal(new[] { "event on m", "quit", "event off again" }, rec.Calls);
    }

    [Fact]
    public void JsonTracker_writes_a_line_per_record_pairs_when_they_end()
    {
        Rec rec = new Rec();
        JsonTracker j = new JsonTracker(rec);
        j.OnEvent("solo", "text");
        j.OnEvent("map", Map());
        j.OnEventBegin("pair", "m", "t");
        // The begin record writes nothing yet; only solo and map have been sent.
        Assert.Equal(2, rec.Calls.Count);
        j.OnEventEnd("pair", "t");
        // Quit closes the channel, so close follows the three lines.
        j.OnQuit();
        Assert.Equal("close", rec.Calls[3]);
        List<JsonElement> lines = rec.Calls.GetRange(0, 3).ConvertAll(l => JsonDocument.Parse(l).RootElement);
        foreach (JsonElement e in lines)
        {
            Assert.Equal(UnityEngine.SystemInfo.operatingSystem, e.GetProperty("system").GetString());
            // A null uuid is written as an empty string.
            Assert.Equal(PlatformLoginModule.Instance().GetUUID() ?? "", e.GetProperty("uuid").GetString());
        }
        Assert.Equal("text", lines[0].GetProperty("content").GetString());
        // A map is written as a JSON object, not as a string.
        Assert.Equal("{\"a\":\"1\",\"b\":\"2\"}", lines[1].GetProperty("content").GetRawText());
        Assert.Equal("pair", lines[2].GetProperty("eventID").GetString());
        // Only a paired record carries an end field.
        Assert.True(lines[2].TryGetProperty("end", out _) && !lines[0].TryGetProperty("end", out _));
    }

    [Fact]
    public void JsonTracker_throws_on_unpaired_begin_and_end()
    {
        JsonTracker j = new JsonTracker(new Rec());
        j.OnEventBegin("id", "m", "t");
        // A second begin on an open id throws, as do an end with another tag and an end for an id
        // that was never begun.
        Assert.Throws<ArgumentException>(() => j.OnEventBegin("id", Map(), "t"));
        Assert.Throws<ArgumentException>(() => j.OnEventEnd("id", "other"));
        Assert.Throws<ArgumentException>(() => j.OnEventEnd("never", "t"));
    }

    [Fact]
    public void TimerChannel_sends_batches_each_interval_and_the_rest_on_close()
    {
        Rec rec = new Rec();
        // The interval is 20 ms; the loop polls for up to about two seconds for the first batch.
        TimerChannel c = new TimerChannel(20, rec);
        c.SendContent("a");
        c.SendContent("b");
        for (int i = 0; i < 200 && rec.Calls.Count < 2; i++) Thread.Sleep(10);
        Assert.Equal(new[] { "a", "b" }, rec.Calls);
        c.SendContent("c");
        c.Close();
        // Close flushes what is left, then closes the inner channel on every call, hence two
        // closes.
        c.Close();
        Assert.Equal(new[] { "a", "b", "c", "close", "close" }, rec.Calls);
    }

    [Fact]
    public void TimerChannel_tick_waits_for_the_batch_still_being_sent()
    {
        Held held = new Held();
        // A one-minute interval keeps the timer out of the way; ticks are run by hand on their own
        // threads.
        TimerChannel c = new TimerChannel(60000, held);
        c.SendContent("a");
        Thread first = new Thread(() => c.TimerCallback(null)) { IsBackground = true };
        first.Start();
        for (int i = 0; i < 200 && held.Rec.Calls.Count < 1; i++) Thread.Sleep(10);
        c.SendContent("b");
        Thread second = new Thread(() => c.TimerCallback(null)) { IsBackground = true };
        second.Start();
        // The second tick gets 200 ms; while the first send is held, b must not go out.
        second.Join(200);
        Assert.Equal(new[] { "a" }, held.Rec.Calls);
        held.Gate.Set();
        first.Join();
        second.Join();
        c.Close();
        // Once the gate opens, both ticks finish and b is sent exactly once.
        Assert.Equal(new[] { "a", "b" }, held.Rec.Calls);
    }

    // Through the engine.

    [Fact]
    public void Sample_sends_its_records_on_the_first_frame_only()
    {
        UnityEngine.Host.Reset();
        Rec rec = new Rec();
        TrackerAgent.SetTracker(rec);
        new UnityEngine.GameObject("Sample").AddComponent<Sample>();
        // Three frames run, yet the records appear only once, from the first frame.
        for (int i = 0; i < 3; i++) UnityEngine.Host.Step();
        Assert.Equal(new[] { "begin sample_update update1", "end sample_update update1", "map sample_update_solo",
            "event sample_update_solo2 content", "mapbegin sample_update update2", "end sample_update update2" }, rec.Calls);
    }

    [Fact]
    public void TrackerSender_posts_tracker_msg_and_tutorial_only_before_newbie_ends()
    {
        // Binding port 0 and then stopping picks a free port for the listener.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string root = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        Environment.SetEnvironmentVariable("ZILLIONAIRE_SAMPLE_URL", root + "sample");
        HttpListener http = new HttpListener();
        http.Prefixes.Add(root);
        http.Start();
        List<JsonElement> got = new List<JsonElement>();
        System.Threading.Tasks.Task.Run(() =>
        {
            try
            {
                // The loop ends when Stop makes GetContext throw.
                while (true)
                {
                    HttpListenerContext ctx = http.GetContext();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    // Each post is a form body whose tracker_msg field holds one JSON record.
                    lock (got) got.Add(JsonDocument.Parse(System.Web.HttpUtility.ParseQueryString(body)["tracker_msg"]).RootElement);
                    ctx.Response.Close();
                }
            }
            catch (Exception) { }
        });
        try
        {
            UnityEngine.Host.Reset();
            UnityEngine.Host.Create("Prefabs/Scene/TrackerSender");
            UnityEngine.Host.Step();
            // With the tutorial already finished, the tutorial record is dropped.
            DataModule.Instance().MySelfDAO.NewBieFinished = true;
            TrackerSender.TutorialTracker("skipped");
            DataModule.Instance().MySelfDAO.NewBieFinished = false;
            TrackerSender.TutorialTracker("WelcomePage");
            TrackerSender.ExceptionTracker("boom");
            // Engine frames are stepped while waiting for the two posts.
            for (int i = 0; i < 300 && got.Count < 2; i++) { UnityEngine.Host.Step(); Thread.Sleep(10); }
            List<string> ids = got.ConvertAll(e => e.GetProperty("eventID").GetString() + " " + e.GetProperty("content").GetString());
            // Posts can arrive in either order, so they are sorted first.
            ids.Sort();
            Assert.Equal(new[] { "exception boom", "tutorial WelcomePage" }, ids);
        }
        finally
        {
            http.Stop();
            // The variable is cleared so that it does not carry over into other tests.
            Environment.SetEnvironmentVariable("ZILLIONAIRE_SAMPLE_URL", null);
        }
    }

    [Fact]
    public void TrackerSender_quit_and_pause_close_the_tracker()
    {
        UnityEngine.Host.Reset();
        UnityEngine.Host.Create("Prefabs/Scene/TrackerSender");
        UnityEngine.Host.Step();
        Rec rec = new Rec();
        TrackerAgent.SetTracker(rec);
        // Pausing and quitting each send the tracker one quit.
        UnityEngine.Host.Pause(true);
        UnityEngine.Host.Quit();
        Assert.Equal(new[] { "quit", "quit" }, rec.Calls);
    }
}
