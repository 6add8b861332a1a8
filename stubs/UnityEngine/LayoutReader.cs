// Stand-in for the Unity engine: reads a `.layout` file (the plain text form of a prefab or scene, see
// design.md "Layouts") into GameObjects held as assets: not in the scene, no messages until instantiated
// or activated.
//
//   # comment (whole line)
//   Name [active=false] [pos=x,y,z] [rot=x,y,z] [scale=x,y,z] [layer=N] [tag=T] | Component | Component field=value ...
//
// Two spaces of indent per level below the parent. Several objects at indent 0 are several roots (scenes).
// Values: numbers, true/false, enum names (A,B for flags), words or "quoted strings", x,y(,z(,w)) vectors
// (Vector2/3/4, Color; Quaternion given as euler angles), [a b c] arrays and lists, a Resources path for
// other asset fields (a placeholder, or the prefab for GameObject fields), and references to objects of
// the same file: `@.` is the root of the line's own hierarchy; `@A/B` starts at the root named A when
// there is one, else at the children of the line's own root; `@A/B:Component` takes that component;
// `@A/B:Component.Method` makes an NGUI EventDelegate. A reference is given as GameObject, Transform or
// the component of the field's type. `{field=value ...}` is a plain serializable class value (e.g. a list element).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal class LayoutReader
    {
        class Node
        {
            public string name;
            public GameObject go;
            public Node parent;
            public List<Node> children = new List<Node>();
        }

        class Setting
        {
            public object target;
            public Node node;
            public int line;
            public string field;
            public string value;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        readonly string file;
        readonly List<Node> roots = new List<Node>();
        readonly List<Setting> settings = new List<Setting>();

        LayoutReader(string file)
        {
            this.file = file;
        }

        // Builds the objects of the file as assets and returns its roots.
        internal static List<GameObject> Read(string file)
        {
            LayoutReader reader = new LayoutReader(file);
            reader.Build(File.ReadAllLines(file));
            return reader.roots.Select(r => r.go).ToList();
        }

        void Build(string[] lines)
        {
            List<Node> path = new List<Node>();
            List<KeyValuePair<Node, string[]>> components = new List<KeyValuePair<Node, string[]>>();
            List<int> componentLines = new List<int>();
            for (int i = 0; i < lines.Length; i++)
            {
                string text = lines[i].TrimEnd();
                string body = text.TrimStart(' ');
                if (body.Length == 0 || body[0] == '#')
                {
                    continue;
                }
                // Each two leading spaces is one level, odd counts rounding down: three spaces
                // give level 1. A level more than one below the current path is clamped to one
                // below, with an error.
                int level = (text.Length - body.Length) / 2;
                if (level > path.Count)
                {
                    Error(i, "indent deeper than one level below its parent");
                    level = path.Count;
                }
                path.RemoveRange(level, path.Count - level);
                List<string> parts = Split(body, '|');
                List<string> head = Tokens(parts[0]);
                Node node = new Node { name = Unquote(head[0]), parent = level > 0 ? path[level - 1] : null };
                node.go = new GameObject(node.name);
                if (node.parent == null)
                {
                    node.go.isAsset = true;
                    roots.Add(node);
                }
                else
                {
                    node.go.transform.SetParent(node.parent.go.transform, false);
                    node.parent.children.Add(node);
                }
                path.Add(node);
                for (int h = 1; h < head.Count; h++)
                {
                    Attribute(node.go, head[h], i);
                }
                for (int c = 1; c < parts.Count; c++)
                {
                    components.Add(new KeyValuePair<Node, string[]>(node, Tokens(parts[c]).ToArray()));
                    componentLines.Add(i);
                }
            }
            // Components are added only after every line is read, and fields are set only after
            // every component exists, so a reference may name an object or component from a later
            // line.
            for (int c = 0; c < components.Count; c++)
            {
                Node node = components[c].Key;
                string[] words = components[c].Value;
                Type type = FindType(words[0]);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Error(componentLines[c], "unknown component " + words[0]);
                    continue;
                }
                // A Transform, or a type it derives from such as Component, reuses the object's
                // existing transform instead of adding a second one.
                Component component = type.IsAssignableFrom(typeof(Transform)) ? node.go.transform : node.go.AddComponent(type);
                for (int w = 1; w < words.Length; w++)
                {
                    int eq = words[w].IndexOf('=');
                    if (eq < 0)
                    {
                        Error(componentLines[c], "expected field=value: " + words[w]);
                        continue;
                    }
                    settings.Add(new Setting { target = component, node = node, line = componentLines[c], field = words[w].Substring(0, eq), value = words[w].Substring(eq + 1) });
                }
            }
            foreach (Setting s in settings)
            {
                Set(s);
            }
        }

        void Attribute(GameObject go, string word, int line)
        {
            int eq = word.IndexOf('=');
            string key = eq < 0 ? word : word.Substring(0, eq);
            string value = eq < 0 ? "" : Unquote(word.Substring(eq + 1));
            switch (key)
            {
                case "active": go.SetActive(bool.Parse(value)); break;
                case "pos": go.transform.localPosition = (Vector3)Value(value, typeof(Vector3), null, line); break;
                case "rot": go.transform.localRotation = (Quaternion)Value(value, typeof(Quaternion), null, line); break;
                case "scale": go.transform.localScale = (Vector3)Value(value, typeof(Vector3), null, line); break;
                case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); break;
                case "tag": go.tag = value; break;
                default: Error(line, "unknown object setting " + word); break;
            }
        }

        void Set(Setting s)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            try
            {
                for (Type t = s.target.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(s.field, flags);
                    if (f != null)
                    {
                        f.SetValue(s.target, Value(s.value, f.FieldType, s.node, s.line));
                        return;
                    }
                    // Writable properties are set as well as fields, which Unity's own serializer
                    // does not do.
                    PropertyInfo p = t.GetProperty(s.field, flags);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(s.target, Value(s.value, p.PropertyType, s.node, s.line));
                        return;
                    }
                }
                Error(s.line, "unknown field " + s.target.GetType().Name + "." + s.field);
            }
            catch (Exception e)
            {
                Error(s.line, "cannot set " + s.field + "=" + s.value + ": " + (e.InnerException ?? e).Message);
            }
        }

        object Value(string raw, Type type, Node at, int line)
        {
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                // Without brackets the value is one element: "5" for an int[] gives [5].
                List<string> items = raw.StartsWith("[") ? Tokens(raw.Substring(1, raw.Length - 2)) : new List<string> { raw };
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (string item in items)
                {
                    list.Add(Value(item, element, at, line));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            // a plain serializable class, e.g. a list element: {field=value ...}
            if (raw.StartsWith("{"))
            {
                object obj = Activator.CreateInstance(type);
                foreach (string word in Tokens(raw.Substring(1, raw.Length - 2)))
                {
                    int eq = word.IndexOf('=');
                    FieldInfo f = type.GetField(word.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(obj, Value(word.Substring(eq + 1), f.FieldType, at, line));
                }
                return obj;
            }
            if (raw.StartsWith("@"))
            {
                return Reference(Unquote(raw.Substring(1)), type, at, line);
            }
            string s = Unquote(raw);
            if (type == typeof(string))
            {
                return s;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, s);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion))
            {
                float[] f = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
                if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
                if (type == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
                // Three values give a Color with alpha 1.
                if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
                return Quaternion.Euler(f[0], f[1], f[2]);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return Resources.Load(s, type);
            }
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        object Reference(string r, Type type, Node at, int line)
        {
            string component = null;
            int colon = r.IndexOf(':');
            if (colon >= 0)
            {
                component = r.Substring(colon + 1);
                r = r.Substring(0, colon);
            }
            Node n = Find(r, at);
            if (n == null)
            {
                Error(line, "no object @" + r);
                return null;
            }
            if (type.Name == "EventDelegate")
            {
                int dot = component.LastIndexOf('.');
                Component target = n.go.GetComponent(FindType(component.Substring(0, dot)));
                return Activator.CreateInstance(type, target, component.Substring(dot + 1));
            }
            if (component != null)
            {
                return n.go.GetComponent(FindType(component));
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return n.go;
            }
            return n.go.GetComponent(type);
        }

        Node Find(string path, Node at)
        {
            Node own = at;
            while (own.parent != null)
            {
                own = own.parent;
            }
            if (path == ".")
            {
                return own;
            }
            string[] names = path.Split('/');
            // The first name is tried as a root. Otherwise the whole path is walked from the
            // line's own root, so @Panel/Button with no root named Panel looks for a child Panel
            // of that root.
            Node n = roots.Find(x => x.name == names[0]);
            int i = 1;
            if (n == null)
            {
                n = own;
                i = 0;
            }
            for (; i < names.Length && n != null; i++)
            {
                n = n.children.Find(x => x.name == names[i]);
            }
            return n;
        }

        // A component type by full name, else by simple name, in the game's assemblies and the stand-ins.
        static Type FindType(string name)
        {
            Type type;
            if (types.TryGetValue(name, out type))
            {
                return type;
            }
            List<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            if (!assemblies.Any(a => a.GetName().Name == "Game"))
            {
                assemblies.Add(Assembly.Load(new AssemblyName("Game")));
            }
            List<Type> all = assemblies.Where(a => a.GetName().Name == "Game" || a == typeof(Object).Assembly)
                .SelectMany(a => a.GetTypes()).ToList();
            // A full name is tried before a simple name, and a miss is cached as null too.
            type = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            types[name] = type;
            return type;
        }

        void Error(int line, string message)
        {
            Debug.LogError(file + ":" + (line + 1) + ": " + message);
        }

        static string Unquote(string s)
        {
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }

        // Splits at a separator that is outside quotes and brackets.
        static List<string> Split(string s, char separator)
        {
            List<string> parts = new List<string>();
            bool quoted = false;
            int depth = 0;
            int start = 0;
            // A separator inside quotes or inside [..] or {..} does not split: "a [b c] d" split
            // at spaces gives a, [b c] and d.
            for (int i = 0; i <= s.Length; i++)
            {
                if (i == s.Length || (s[i] == separator && !quoted && depth == 0))
                {
                    parts.Add(s.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (s[i] == '"') quoted = !quoted;
                else if ((s[i] == '[' || s[i] == '{') && !quoted) depth++;
                else if ((s[i] == ']' || s[i] == '}') && !quoted) depth--;
            }
            return parts;
        }

        static List<string> Tokens(string s)
        {
            return Split(s, ' ').Where(t => t.Length > 0).ToList();
        }
    }
}
