// Unity engine stand-in: Object, Component, MonoBehaviour (messages, Invoke, coroutines, SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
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
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else if (!(obj is null)) obj.destroyed = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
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
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    /// <summary>
    /// Marks a behaviour that also runs in the editor; the stand-in has no editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// What StartCoroutine returns; a coroutine may yield it to wait until it ends.
    /// </summary>
    public sealed class Coroutine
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

        /// <summary>Calls a parameterless message if the class defines it.</summary>
        internal object Call(string message, params object[] args)
        {
            MethodInfo m = Host.FindMethod(GetType(), message, args.Length);
            return m == null ? null : Host.Invoke(this, m, args);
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
        public void CancelInvoke() { Host.CancelInvokes(this, null); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Host.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines() { Host.StopCoroutines(this); }
    }
}

namespace UnityEngine.Events
{
    /// <summary>A parameterless callback.</summary>
    public delegate void UnityAction();
}
