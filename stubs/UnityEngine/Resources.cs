// Stand-in for Unity's Resources.Load: reads the files under the Resources folders (the output's
// Resources, and the folders the host adds). A .prefab is a plain-text view (see README.md), read
// into a GameObject template that is no part of the scene and wakes only when instantiated; .xml
// and .txt give a TextAsset, .png a Sprite or Texture2D, .wav an AudioClip.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly List<string> folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".prefab", ".xml", ".txt", ".png", ".wav" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object asset;
            if (cache.TryGetValue(key, out asset)) return asset;
            foreach (string folder in folders)
            {
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(folder, path + ext);
                    if (!File.Exists(file)) continue;
                    asset = Read(file, ext, type);
                    if (asset == null || !type.IsInstanceOfType(asset)) continue;
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    cache[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        static Object Read(string file, string ext, Type type)
        {
            switch (ext)
            {
                case ".prefab": return Prefab.Read(file);
                case ".png":
                    Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file));
                    texture.name = Path.GetFileNameWithoutExtension(file);
                    return type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : (Object)texture;
                // The clip is made without reading the file, so it holds none of the file's sound,
                // unlike a clip that Unity loads.
                case ".wav": return new AudioClip();
                default: return new TextAsset(File.ReadAllText(file));
            }
        }
    }

    // One object a line, a parent before its children:
    //   path [-] : Component Component      (path "." is the root; "-" makes it start inactive)
    //   path : Component.member = value     (a number, true, false, x,y,z, @path, or the rest as text)
    // A name#2 suffix tells apart children of the same name; the object's name drops it.
    internal static class Prefab
    {
        internal static GameObject Read(string file)
        {
            GameObject root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject> { { ".", root } };
            List<string[]> assignments = new List<string[]>();
            int number = 0;
            foreach (string line in File.ReadAllLines(file))
            {
                number++;
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(" :", StringComparison.Ordinal);
                if (colon < 0) throw new FormatException(file + ":" + number + ": no ' :'");
                string path = line.Substring(0, colon);
                string rest = line.Substring(colon + 2).Trim();
                bool inactive = path.EndsWith(" -");
                if (inactive) path = path.Substring(0, path.Length - 2);
                int eq = (rest + " ").IndexOf(" = ", StringComparison.Ordinal);
                if (eq > 0 && rest.Substring(0, eq).IndexOf('.') > 0)
                {
                    assignments.Add(new[] { path, rest.Substring(0, eq), eq + 3 <= rest.Length ? rest.Substring(eq + 3) : string.Empty, file + ":" + number });
                    continue;
                }
                GameObject go;
                if (!objects.TryGetValue(path, out go))
                {
                    int slash = path.LastIndexOf('/');
                    go = new GameObject(path.Substring(slash + 1).Split('#')[0], true);
                    go.transform.Attach(objects[slash < 0 ? "." : path.Substring(0, slash)].transform);
                    objects[path] = go;
                }
                go.active = !inactive;
                foreach (string typeName in rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // As the editor saves a script, its text fields hold "" rather than null.
                    Component c = go.AddRaw(FindType(typeName));
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, string.Empty);
                    }
                }
            }
            foreach (string[] a in assignments) Assign(objects, a);
            return root;
        }

        static void Assign(Dictionary<string, GameObject> objects, string[] a)
        {
            string[] member = a[1].Split('.');
            Component target = objects[a[0]].GetComponent(FindType(member[0]));
            if (target == null) throw new FormatException(a[3] + ": no " + member[0] + " on " + a[0]);
            FieldInfo field = target.GetType().GetField(member[1]);
            PropertyInfo property = target.GetType().GetProperty(member[1]);
            Type type = field != null ? field.FieldType : property.PropertyType;
            object value = Parse(objects, a[2], type);
            if (field != null) field.SetValue(target, value);
            else property.SetValue(target, value);
        }

        static object Parse(Dictionary<string, GameObject> objects, string text, Type type)
        {
            if (text.StartsWith("@"))
            {
                GameObject go = objects[text.Substring(1)];
                return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
            }
            if (type == typeof(string)) return text;
            if (type == typeof(Vector3))
            {
                float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            Type type;
            if (types.TryGetValue(name, out type)) return type;
            type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type == null) throw new TypeLoadException("No component named " + name);
            types[name] = type;
            return type;
        }
    }
}
