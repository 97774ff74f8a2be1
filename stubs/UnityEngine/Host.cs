// Unity engine stand-in: the host driver (scene roots, frame loop, clock, Invoke, coroutines) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The clock of the host.
    /// </summary>
    public static class Time
    {
        public static float time { get { return (float)Host.now; } }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The host program's side of the engine: it owns the scene and runs the frames. Used by the
    /// example and the tests.
    /// </summary>
    public static class Host
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public double due, rate;
        }

        private const double Epsilon = 1e-6;
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double now;
        internal static int frame;

        /// <summary>The root objects of the scene.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Input for GUILayout: button presses and typed texts.</summary>
        public static readonly GuiInput GuiInput = new GuiInput();

        /// <summary>Exceptions thrown by messages, invokes and coroutines (logged, as Unity does, and kept here).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Destroys every object in the scene, drops invokes and coroutines, sets the clock to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) Object.Destroy(root);
            roots.Clear();
            invokes.Clear();
            coroutines.Clear();
            now = 0;
            frame = 0;
            Time.deltaTime = 0;
            GuiInput.Clear();
            Exceptions.Clear();
        }

        /// <summary>Instantiates the view at this Resources path into the scene.</summary>
        public static GameObject Create(string viewPath)
        {
            GameObject prefab = Resources.Load(viewPath) as GameObject;
            if (prefab is null) throw new System.IO.FileNotFoundException("No view at Resources/" + viewPath + ".prefab");
            return (GameObject)Object.Instantiate(prefab);
        }

        /// <summary>Runs frames of 1/30 s until this much time has passed.</summary>
        public static void Run(float seconds)
        {
            double end = now + seconds;
            while (now < end - Epsilon) Step();
        }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, OnGUI, end-of-frame coroutines.</summary>
        public static void Step(float dt = 1f / 30f)
        {
            frame++;
            now += dt;
            Time.deltaTime = dt;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live) if (!mb.started && mb.live) { mb.started = true; mb.Call("Start"); }
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.live) continue;
                if (!mb.started) { mb.started = true; mb.Call("Start"); }
                mb.Call("Update");
            }
            RunInvokes();
            RunCoroutines(false);
            GuiInput.BeginFrame();
            foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.live) mb.Call("OnGUI");
            RunCoroutines(true);
        }

        /// <summary>Sends OnApplicationQuit to the behaviours of the scene.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) mb.Call("OnApplicationQuit");
        }

        /// <summary>Sends OnApplicationPause(paused) to the behaviours of the scene.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) mb.Call("OnApplicationPause", paused);
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) CollectLive(root, list);
            return list;
        }

        private static void CollectLive(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.live) list.Add(mb);
            foreach (Transform child in go.transform.children) CollectLive(child.gameObject, list);
        }

        internal static void AddRoot(GameObject go)
        {
            go.sceneRoot = true;
            roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.sceneRoot = false;
            roots.Remove(go);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable over a tree whose active state may have changed.</summary>
        internal static void Refresh(GameObject go)
        {
            bool on = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) mb.Sync(on && go.activeInHierarchy);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        /// <summary>The end of a behaviour: OnDisable, OnDestroy, no more invokes or coroutines.</summary>
        internal static void Retire(MonoBehaviour mb)
        {
            if (mb.live) { mb.live = false; mb.Call("OnDisable"); }
            StopCoroutines(mb);
            CancelInvokes(mb, null);
            if (mb.awoken) mb.Call("OnDestroy");
        }

        /// <summary>A method by name through the class chain (private included) with this many parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[(type, name, parameters)] = found;
            return found;
        }

        /// <summary>Calls a method as the engine does: an exception is logged and does not stop the frame.</summary>
        internal static object Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e); return null; }
        }

        private static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine("[Exception] " + e);
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { target = target, method = m, due = now + time, rate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (methodName == null || e.method.Name == methodName));
        }

        /// <summary>Calls the invokes that are due; a repeating one catches up with the clock.</summary>
        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                while (invokes.Contains(e) && e.due <= now + Epsilon)
                {
                    if (e.rate < 0) invokes.Remove(e);
                    else e.due += e.rate;
                    Invoke(e.target, e.method, new object[0]);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, owner)) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        /// <summary>Resumes the coroutines whose wait is over (the end-of-frame ones, or the others).</summary>
        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && (co.wait is WaitForEndOfFrame) == endOfFrame && Ready(co)) Advance(co);
            coroutines.RemoveAll(co => co.done);
        }

        private static bool Ready(Coroutine co)
        {
            if (co.wait is WaitForEndOfFrame) return true;
            if (frame <= co.waitFrame) return false;
            if (co.wait is WaitForSeconds) return now + Epsilon >= co.waitUntil;
            if (co.wait is WWW www) www.WaitDone();
            return true;
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            co.wait = co.routine.Current;
            co.waitFrame = frame;
            if (co.wait is WaitForSeconds w) co.waitUntil = now + w.seconds;
        }
    }

    /// <summary>
    /// What GUILayout reads: button presses by caption and texts typed into text fields (by the
    /// index of the field among those drawn in a frame). Each press or text is used once.
    /// </summary>
    public sealed class GuiInput
    {
        private readonly List<string> presses = new List<string>();
        private readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        private int fieldIndex;

        /// <summary>What GUILayout drew in the last frame (labels, button captions, field texts).</summary>
        public readonly List<string> Shown = new List<string>();

        public void Press(string caption) { presses.Add(caption); }
        public void Type(int fieldIndex, string text) { texts[fieldIndex] = text; }

        internal void Clear() { presses.Clear(); texts.Clear(); Shown.Clear(); fieldIndex = 0; }
        internal void BeginFrame() { Shown.Clear(); fieldIndex = 0; }

        internal bool TakePress(string caption)
        {
            Shown.Add(caption);
            return presses.Remove(caption);
        }

        internal string TakeText(string text)
        {
            if (texts.Remove(fieldIndex++, out string typed)) text = typed;
            Shown.Add(text);
            return text;
        }
    }
}
