// Stands in for Unity's prefab files: reads a prefab view, a text file of one line per GameObject
// ("name: Type Type.field=value member=value", two spaces of indent per level, a leading ~ for an inactive
// object, # for comments), builds the asset's objects and components, applies the settings and wires the rest.
// Values: number, bool, "string" or bare word, enum name, @path (an object's component), [a,b] (array or list),
// #n (n components wired to children field0..), and for a button's handlers @path:Method.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Reads a line-based text format of its own, not the YAML that Unity writes into .prefab
    /// files.
    /// </summary>
    internal static class PrefabView
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        class Setting
        {
            public GameObject owner;
            public string type, member, value;
        }

        internal static GameObject Parse(string text, string file)
        {
            bool loading = Engine.LoadingAsset;
            Engine.LoadingAsset = true;
            try
            {
                return Build(text, file);
            }
            finally
            {
                Engine.LoadingAsset = loading;
            }
        }

        static GameObject Build(string text, string file)
        {
            List<GameObject> stack = new List<GameObject>();
            List<Setting> settings = new List<Setting>();
            GameObject root = null;
            int lineNo = 0;
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                lineNo++;
                string line = raw.TrimEnd();
                string trimmed = line.TrimStart(' ');
                if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                int depth = (line.Length - trimmed.Length) / 2;
                int colon = trimmed.IndexOf(':');
                string name = (colon < 0 ? trimmed : trimmed.Substring(0, colon)).Trim();
                bool inactive = name.StartsWith("~");
                if (inactive) name = name.Substring(1);
                if (root != null && depth == 0 || depth > stack.Count)
                {
                    Debug.LogError(file + ":" + lineNo + ": bad indentation");
                    continue;
                }
                GameObject g = new GameObject(name);
                g.active = !inactive;
                if (depth == 0) root = g;
                else
                {
                    Transform p = stack[depth - 1].transform;
                    g.transform.parentT = p;
                    p.children.Add(g.transform);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(g);
                if (colon < 0) continue;
                foreach (string token in Tokens(trimmed.Substring(colon + 1)))
                {
                    int eq = token.IndexOf('=');
                    if (eq < 0)
                    {
                        Type t = FindType(token);
                        if (t == null) Debug.LogError(file + ":" + lineNo + ": no component type " + token);
                        else if (t != typeof(Transform) && g.GetComponent(t) == null) g.AddCore(t, false);
                        continue;
                    }
                    string key = token.Substring(0, eq);
                    int dot = key.LastIndexOf('.');
                    settings.Add(new Setting
                    {
                        owner = g,
                        type = dot < 0 ? null : key.Substring(0, dot),
                        member = dot < 0 ? key : key.Substring(dot + 1),
                        value = token.Substring(eq + 1),
                    });
                }
            }
            if (root == null) return null;
            foreach (Setting s in settings) Apply(s, root, file);
            WireTree(root);
            return root;
        }

        static void WireTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is Transform)) Serialization.Wire(c);
            }
            foreach (Transform child in g.transform.children.ToArray()) WireTree(child.gameObject);
        }

        /// <summary>Splits on blanks outside double quotes; quotes are kept (with \" and \\ unescaped inside).</summary>
        static List<string> Tokens(string s)
        {
            List<string> list = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (quoted && ch == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n);
                    continue;
                }
                if (ch == '"') quoted = !quoted;
                if (!quoted && (ch == ' ' || ch == '\t'))
                {
                    if (sb.Length > 0) list.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }
                sb.Append(ch);
            }
            if (sb.Length > 0) list.Add(sb.ToString());
            return list;
        }

        /// <summary>A component type by simple name, in the global namespace or UnityEngine of any loaded assembly.</summary>
        internal static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type t in all)
                {
                    if (t != null && t.Name == name && (t.Namespace == null || t.Namespace == "UnityEngine") && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null) break;
            }
            if (found != null) types[name] = found;
            return found;
        }

        static void Apply(Setting s, GameObject root, string file)
        {
            Component target = null;
            MemberInfo member = null;
            Component[] comps = s.owner.components.ToArray();
            for (int i = comps.Length - 1; i >= 0 && member == null; i--)
            {
                if (s.type != null && comps[i].GetType().Name != s.type) continue;
                member = FindMember(comps[i].GetType(), s.member);
                target = comps[i];
            }
            if (member == null)
            {
                Debug.LogError(file + ": no member " + (s.type == null ? "" : s.type + ".") + s.member + " on " + s.owner.name);
                return;
            }
            FieldInfo f = member as FieldInfo;
            PropertyInfo p = member as PropertyInfo;
            Type type = f != null ? f.FieldType : p.PropertyType;
            object value;
            try
            {
                value = Value(s.value, type, s.owner, root, target, s.member);
            }
            catch (Exception e)
            {
                Debug.LogError(file + ": " + s.member + "=" + s.value + ": " + e.Message);
                return;
            }
            if (f != null) f.SetValue(target, value);
            else p.SetValue(target, value);
        }

        /// <summary>
        /// Any writable field, public or private, and any property with a setter can be set here,
        /// whereas Unity's serializer only fills public or [SerializeField] fields and never sets
        /// properties.
        /// </summary>
        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null && !f.IsInitOnly) return f;
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        static object Value(string text, Type type, GameObject owner, GameObject root, Component holder, string member)
        {
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') text = text.Substring(1, text.Length - 2);
            if (type == typeof(EventDelegate)) return Handler(text.TrimStart('@'), owner, root);
            if (text.StartsWith("@")) return Reference(text.Substring(1), type, owner, root);
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null && (text.StartsWith("[") || text.StartsWith("#")))
            {
                List<object> items = new List<object>();
                if (text.StartsWith("#"))
                {
                    int n = int.Parse(text.Substring(1), CultureInfo.InvariantCulture);
                    for (int i = 0; i < n; i++) items.Add(Serialization.Resolve(holder.transform, member + i, element));
                }
                else
                {
                    foreach (string part in text.Substring(1, text.Length - 2).Split(','))
                    {
                        if (part.Trim().Length > 0) items.Add(Value(part.Trim(), element, owner, root, holder, member));
                    }
                }
                IList list;
                if (type.IsArray) list = Array.CreateInstance(element, items.Count);
                else list = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                }
                return list;
            }
            if (type == typeof(string)) return text;
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>@path:Method (NGUI's EventDelegate, as a button's onClick): the first script on that object with the method.</summary>
        static EventDelegate Handler(string text, GameObject owner, GameObject root)
        {
            int colon = text.LastIndexOf(':');
            string method = text.Substring(colon + 1);
            GameObject g = colon <= 0 ? owner : (GameObject)Reference(text.Substring(0, colon), typeof(GameObject), owner, root);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour m && m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                {
                    return new EventDelegate(m, method);
                }
            }
            throw new ArgumentException("no method " + method + " on " + g.name);
        }

        /// <summary>@path: the object at path below the owner, else below the root (or the root itself by name).</summary>
        static object Reference(string path, Type type, GameObject owner, GameObject root)
        {
            Transform t = path.Length == 0 ? owner.transform : owner.transform.Find(path) ?? root.transform.Find(path);
            if (t == null && (path == root.name || path.StartsWith(root.name + "/")))
            {
                t = path == root.name ? root.transform : root.transform.Find(path.Substring(root.name.Length + 1));
            }
            if (t == null) throw new ArgumentException("no object " + path);
            if (type == typeof(GameObject)) return t.gameObject;
            return t.gameObject.GetComponent(type);
        }
    }
}
