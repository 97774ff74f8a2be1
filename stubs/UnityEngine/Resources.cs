// Unity engine stand-in: Resources.Load (views as prefabs, JSON files as TextAssets) and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A text file of Resources.
    /// </summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Loads from &lt;AppContext.BaseDirectory&gt;/Resources: &lt;path&gt;.prefab is a view (JSON, see
    /// the spec) built as a prefab (not in the scene, no messages); &lt;path&gt;.json is a TextAsset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Unity searches every Resources folder of the project for a path given without extension,
        /// while this stub looks only in the Resources folder beside the running program, tries
        /// path.prefab before path.json, and, as in Unity, gives null when neither exists.
        /// </summary>
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object loaded)) return loaded;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Unity also makes a TextAsset of .txt, .bytes, .csv, .xml and other text files, while
            // this stub reads only .json as text, and a .prefab here is a JSON view that
            // ViewBuilder builds, not a Unity prefab asset.
            if (File.Exists(file + ".prefab")) loaded = new ViewBuilder().Build(file + ".prefab");
            else if (File.Exists(file + ".json")) loaded = new TextAsset { text = File.ReadAllText(file + ".json") };
            else return null;
            cache[path] = loaded;
            return loaded;
        }
    }

    /// <summary>
    /// Builds the prefab of one view: its objects and components, the fields the view names, and a
    /// child object of its own for every public GameObject/Component field it leaves unnamed.
    /// </summary>
    internal sealed class ViewBuilder
    {
        private const BindingFlags Public = BindingFlags.Instance | BindingFlags.Public;
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private readonly Queue<(Component, JsonElement?)> pending = new Queue<(Component, JsonElement?)>();
        private GameObject root;
        private string file;

        internal GameObject Build(string path)
        {
            file = path;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                root = BuildObject(doc.RootElement, null);
                while (pending.Count > 0)
                {
                    (Component c, JsonElement? fields) = pending.Dequeue();
                    if (fields.HasValue) foreach (JsonProperty p in fields.Value.EnumerateObject()) SetMember(c, p.Name, p.Value);
                    FillUnnamed(c, fields);
                }
            }
            return root;
        }

        private GameObject BuildObject(JsonElement e, Transform parent)
        {
            GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", false);
            if (e.TryGetProperty("active", out JsonElement a) && !a.GetBoolean()) go.SetActive(false);
            if (!(parent is null)) go.transform.Attach(parent);
            if (root is null) root = go;
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    Type t = FindType(ce.GetProperty("type").GetString());
                    Component c = t == typeof(Transform) ? go.transform : go.AddComponent(t);
                    pending.Enqueue((c, ce.TryGetProperty("fields", out JsonElement f) ? f : (JsonElement?)null));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) BuildObject(ch, go.transform);
            return go;
        }

        private Type FindType(string fullName)
        {
            if (types.TryGetValue(fullName, out Type found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                if ((found = asm.GetType(fullName)) != null) break;
            if (found == null) throw new InvalidDataException(file + ": no type named " + fullName);
            return types[fullName] = found;
        }

        /// <summary>Unnamed public GameObject/Component fields get a child object; unnamed null arrays get empty ones.</summary>
        private void FillUnnamed(Component c, JsonElement? named)
        {
            foreach (FieldInfo f in c.GetType().GetFields(Public))
            {
                if (f.IsInitOnly || (named.HasValue && named.Value.TryGetProperty(f.Name, out _)) || !(f.GetValue(c) is null)) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
                else if (typeof(Component).IsAssignableFrom(t))
                {
                    GameObject child = Child(c, f.Name);
                    Component added = t == typeof(Transform) ? child.transform : child.AddComponent(t);
                    f.SetValue(c, added);
                    pending.Enqueue((added, null));
                }
            }
        }

        private static GameObject Child(Component c, string name)
        {
            GameObject child = new GameObject(name, false);
            child.transform.Attach(c.transform);
            return child;
        }

        /// <summary>Sets a public field or settable property from a JSON value.</summary>
        private void SetMember(object target, string member, JsonElement value)
        {
            Type type = target.GetType();
            FieldInfo f = type.GetField(member, Public);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType, f.GetValue(target))); return; }
            PropertyInfo p = type.GetProperty(member, Public);
            if (p == null || p.SetMethod == null || !p.SetMethod.IsPublic) throw new InvalidDataException(file + ": " + type.FullName + " has no public field " + member);
            p.SetValue(target, Convert(value, p.PropertyType, null));
        }

        private object Convert(JsonElement v, Type t, object current)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                string path = v.GetString();
                Transform at = root.transform.Find(path);
                // A GameObject field may name another view: it gets that prefab, as a prefab field does in Unity.
                if (at is null && t == typeof(GameObject) && Resources.Load(path) is GameObject prefab) return prefab;
                if (at is null) throw new InvalidDataException(file + ": no object at path " + path);
                if (t == typeof(GameObject)) return at.gameObject;
                Component c = at.gameObject.GetComponent(t);
                if (c is null)
                {
                    c = at.gameObject.AddComponent(t);
                    pending.Enqueue((c, null));
                }
                return c;
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, et, null));
                if (!t.IsArray) return list;
                Array array = Array.CreateInstance(et, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object obj = current ?? Activator.CreateInstance(t, true);
                foreach (JsonProperty p in v.EnumerateObject()) SetMember(obj, p.Name, p.Value);
                return obj;
            }
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            return System.Convert.ChangeType(v.GetRawText(), t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
