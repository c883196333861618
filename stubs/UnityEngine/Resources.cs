// Stand-in for the Unity engine: Resources.Load reads the folder Resources/ beside the program. A
// GameObject is read from a plain prefab layout, <path>.txt; any other asset is a blank placeholder file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        static Object Load(string path, Type type)
        {
            string file = Path.Combine(folder, path);
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                return File.Exists(file + ".txt") ? ReadLayout(File.ReadAllLines(file + ".txt")) : null;
            }
            string directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory) || Directory.GetFiles(directory, Path.GetFileName(file) + ".*").Length == 0)
            {
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileName(file);
            return asset;
        }

        /// <summary>
        /// One object a line, a child indented two spaces under its parent:
        /// name tag x y Component field=value ... Component field=value ...
        /// x y is the local position, tag "-" is Untagged, and each field=value sets a public field or
        /// property of the component before it. Lines starting with # are comments. The prefab is not
        /// in the scene until Instantiate copies it.
        /// </summary>
        static GameObject ReadLayout(string[] lines)
        {
            var parents = new List<GameObject>();
            foreach (string line in lines.Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var go = new GameObject(words[0]) { tag = words[1] == "-" ? "Untagged" : words[1] };
                go.transform.localPosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                Component component = null;
                foreach (string word in words.Skip(4))
                {
                    string[] pair = word.Split('=', 2);
                    if (pair.Length == 1)
                    {
                        component = go.Add(AppDomain.CurrentDomain.GetAssemblies()
                            .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                            .SelectMany(a => a.GetTypes()).First(t => t.Name == word && t.IsSubclassOf(typeof(Component))));
                    }
                    else if (component.GetType().GetField(pair[0]) is { } field)
                    {
                        field.SetValue(component, Parse(pair[1], field.FieldType));
                    }
                    else
                    {
                        var property = component.GetType().GetProperty(pair[0]);
                        property.SetValue(component, Parse(pair[1], property.PropertyType));
                    }
                }
                parents.RemoveRange(depth, parents.Count - depth);
                if (depth > 0) go.transform.SetParent(parents[depth - 1].transform, false);
                parents.Add(go);
            }
            Engine.roots.Remove(parents[0]);
            return parents[0];
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static object Parse(string text, Type type)
        {
            if (type == typeof(Vector2)) return new Vector2(Number(text.Split(',')[0]), Number(text.Split(',')[1]));
            if (type.IsEnum) return Enum.Parse(type, text);
            if (typeof(Object).IsAssignableFrom(type)) return Load(text, type);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
