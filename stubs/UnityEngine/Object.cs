// Unity engine stand-in: Object, Component, MonoBehaviour (messages, Invoke, coroutines, SendMessage).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static Object Instantiate(Object original)
        {
            return Clone.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
    }

    /// <summary>
    /// A part attached to a game object.
    /// </summary>
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Animation animation { get { return owner.animation; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>
    /// Marks a behaviour that also runs in the editor; the stand-in has no editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// A running coroutine.
    /// </summary>
    internal sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal double waitUntil;
    }

    /// <summary>
    /// A script component. The engine calls its messages (Awake, OnEnable, Start, Update, OnGUI,
    /// OnDisable, OnDestroy, OnApplicationQuit, OnApplicationPause) by name, private or not.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (!awoken || !owner.activeInHierarchy) return;
                if (value && !live) { live = true; Call("OnEnable"); }
                else if (!value && live) { live = false; Call("OnDisable"); }
            }
        }

        /// <summary>Brings the messages in line with whether the object is active in the scene.</summary>
        internal void Sync(bool on)
        {
            if (on)
            {
                if (!awoken) { awoken = true; Call("Awake"); }
                if (isEnabled && !live && !destroyed && owner.activeInHierarchy) { live = true; Call("OnEnable"); }
            }
            else
            {
                if (live) { live = false; Call("OnDisable"); }
                StopAllCoroutines();
            }
        }

        /// <summary>Calls a message if the class defines it.</summary>
        internal void Call(string message, params object[] args)
        {
            MethodInfo m = Host.FindMethod(GetType(), message, args.Length);
            if (m != null) Host.Invoke(this, m, args);
        }

        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

        public void StartCoroutine(IEnumerator routine)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            Host.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }
    }
}

// Named by a using directive of the first commit; nothing in it is called.
namespace UnityEngine.Events
{
}
