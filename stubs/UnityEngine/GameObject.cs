// Unity engine stand-in: GameObject and Transform (the object tree, activation, life cycle).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene (or of a prefab) with its components and its place in the tree.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool sceneRoot;
        private bool active = true;
        private Transform trans;

        /// <summary>A new active object at the root of the scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            trans = new Transform();
            trans.owner = this;
            components.Add(trans);
            if (inScene) Host.AddRoot(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (trans.parent is null ? sceneRoot : trans.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The placeholder animation of this object (added when first asked for).</summary>
        public Animation animation { get { return GetComponent<Animation>() ?? AddComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Sync(true);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>The first component of type T on this object or below it, active or not.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T c = GetComponent<T>();
            for (int i = 0; c == null && i < trans.childCount; i++) c = trans.GetChild(i).gameObject.GetComponentInChildren<T>();
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T t) found.Add(t);
            foreach (Transform child in trans.children.ToArray()) child.gameObject.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName) { Send(methodName, new object[0]); }
        public void SendMessage(string methodName, object value) { Send(methodName, new[] { value }); }

        /// <summary>Calls the method on every component that has it; an IEnumerator result runs as a coroutine. An inactive object gets no message.</summary>
        private void Send(string methodName, object[] args)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName, args.Length);
                if (m == null) continue;
                if (Host.Invoke(mb, m, args) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        /// <summary>The first active object in the scene with this name (depth first over the roots).</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Host.Roots)
            {
                GameObject found = root.FindActive(name);
                if (!(found is null)) return found;
            }
            return null;
        }

        private GameObject FindActive(string n)
        {
            if (!activeInHierarchy) return null;
            if (name == n) return this;
            foreach (Transform child in trans.children)
            {
                GameObject found = child.gameObject.FindActive(n);
                if (!(found is null)) return found;
            }
            return null;
        }

        /// <summary>Runs OnDisable/OnDestroy over the tree, then takes it out of the scene.</summary>
        internal void DestroyTree()
        {
            if (destroyed) return;
            Retire();
            trans.Detach();
        }

        private void Retire()
        {
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb) Host.Retire(mb);
            foreach (Transform child in trans.children.ToArray()) child.gameObject.Retire();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
        }
    }

    /// <summary>
    /// The place of an object in the tree. Positions are simply added up the parent chain.
    /// </summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTrans;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentTrans is null ? localPosition : parentTrans.position + localPosition; }
            set { localPosition = parentTrans is null ? value : value - parentTrans.position; }
        }

        /// <summary>Setting it keeps the local values.</summary>
        public Transform parent
        {
            get { return parentTrans; }
            set
            {
                if (ReferenceEquals(value, parentTrans)) return;
                Detach();
                Attach(value);
                Host.Refresh(gameObject);
            }
        }

        /// <summary>Takes the object out of its parent (or the scene roots) without any message.</summary>
        internal void Detach()
        {
            if (parentTrans is null) Host.RemoveRoot(gameObject);
            else parentTrans.children.Remove(this);
            parentTrans = null;
        }

        /// <summary>Puts the object under newParent without any message.</summary>
        internal void Attach(Transform newParent)
        {
            parentTrans = newParent;
            newParent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child with this name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children) if (child.name == name) return child;
            return null;
        }

        /// <summary>A descendant by path of child names ("a/b").</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.FindChild(part);
                if (t is null) return null;
            }
            return t;
        }
    }
}
