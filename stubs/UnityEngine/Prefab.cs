// Stand-in for Unity's prefab assets: a prefab is a plain text file. Its first line names the root's
// scripts; each further line is a child's path, then its components, "hidden" for a child that starts
// inactive, "+field" to add it to the list of that name on the nearest owner, itself or above it (or to set that field,
// in place of its blank placeholder, when the field holds one object) and "-field" for a field of the child's
// own scripts that the prefab leaves empty (a bool false), "^field" for one that holds the prefab's root (a close
// button's target), and "=name" to rename it (a placeholder whose name the code reads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        internal static GameObject holder;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Builds the prefab asset under an inactive holder, so that no script wakes until it is instantiated.
        internal static GameObject Build(string file)
        {
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
            var root = Asset(new GameObject(Path.GetFileNameWithoutExtension(file)));
            foreach (var script in lines[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)) Add(root, script, file);
            foreach (var line in lines.Skip(1))
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var g = root;
                foreach (var part in words[0].Split('/'))
                {
                    var t = g.transform.Find(part);
                    if (t == null) { t = new GameObject(part).transform; t.parent = g.transform; }
                    g = t.gameObject;
                }
                foreach (var w in words.Skip(1))
                    if (w == "hidden") g._active = false;
                    else if (w.StartsWith("+")) AddToList(g, w.Substring(1), file);
                    else if (w.StartsWith("-")) SetField(g, w.Substring(1), file, null);
                    else if (w.StartsWith("^")) SetField(g, w.Substring(1), file, root);
                    else if (w.StartsWith("=")) g.name = w.Substring(1);
                    else Add(g, w, file);
            }
            EmptyLists(root);
            return root;
        }

        // An asset lies under the holder: no scene, so a level load leaves it.
        internal static GameObject Asset(GameObject g)
        {
            if (holder == null) { holder = new GameObject("Assets"); holder.SetActive(false); }
            g.transform.parent = holder.transform;
            return g;
        }

        // A serialized list or array is never null in a prefab: one that the code leaves null is empty.
        static void EmptyLists(GameObject g)
        {
            foreach (var c in g.comps.OfType<MonoBehaviour>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            foreach (var t in g.transform.children) EmptyLists(t.go);
        }

        static void Add(GameObject g, string typeName, string file)
        {
            var type = Find(typeName) ?? throw new InvalidDataException(file + ": no component " + typeName);
            if (g.comps.All(c => c.GetType() != type)) Host.AddComponent(g, type, 0);
        }

        static void AddToList(GameObject g, string field, string file)
        {
            for (var t = g.transform; t != null; t = t._parent)
                foreach (var c in t.go.comps)
                {
                    var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f == null) continue;
                    var single = !f.FieldType.IsArray && !typeof(IList).IsAssignableFrom(f.FieldType);
                    var element = single ? f.FieldType : f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                    var item = element == typeof(GameObject) ? g : element == typeof(Transform) ? g.transform : (object)g.comps.First(k => element.IsInstanceOfType(k));
                    if (single) { Unset(c, f); f.SetValue(c, item); return; }
                    var list = (IList)f.GetValue(c);
                    if (f.FieldType.IsArray)
                    {
                        var longer = Array.CreateInstance(element, (list?.Count ?? 0) + 1);
                        if (list != null) list.CopyTo(longer, 0);
                        longer.SetValue(item, longer.Length - 1);
                        f.SetValue(c, longer);
                    }
                    else
                    {
                        if (list == null) f.SetValue(c, list = (IList)Activator.CreateInstance(f.FieldType));
                        list.Add(item);
                    }
                    return;
                }
            throw new InvalidDataException(file + ": no list " + field + " above " + g.name);
        }

        // Sets a field of the child's own scripts, in place of its blank placeholder: empty for "-field", the root for "^field".
        static void SetField(GameObject g, string field, string file, GameObject value)
        {
            foreach (var c in g.comps)
            {
                var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public);
                if (f != null) { Unset(c, f); if (value != null) f.SetValue(c, value); return; }
            }
            throw new InvalidDataException(file + ": no field " + field + " on " + g.name);
        }

        // Empties a field, removing the blank placeholder child that it held.
        static void Unset(Component c, FieldInfo f)
        {
            var old = f.GetValue(c) is Component k ? k.go : f.GetValue(c) as GameObject;
            if (old != null && old.transform._parent == c.go.transform && old.name == f.Name) Host.Kill(old, true);
            f.SetValue(c, null);
        }

        static Type Find(string name)
        {
            if (types.TryGetValue(name, out var type)) return type;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in TypesOf(a))
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return types[name] = t;
            return null;
        }

        static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
