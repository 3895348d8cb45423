// Stand-in for Unity's prefab assets: a prefab is a plain text file. Its first line names the root's
// scripts; each further line is a child's path, then its components, "hidden" for a child that starts
// inactive and "+field" to add it to the list of that name on the nearest owner above it (or, for a
// field that holds one object, to set that field to it in place of its placeholder); "-field" leaves
// that field of the child's own scripts empty, as a prefab leaves an optional reference unset.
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
        static GameObject holder;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Builds the prefab asset under an inactive holder, so that no script wakes until it is instantiated.
        internal static GameObject Build(string file)
        {
            if (holder == null) { holder = new GameObject("Assets"); holder.SetActive(false); }
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
            var root = new GameObject(Path.GetFileNameWithoutExtension(file));
            root.transform.parent = holder.transform;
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
                    else if (w.StartsWith("-")) LeaveEmpty(g, w.Substring(1), file);
                    else Add(g, w, file);
            }
            EmptyLists(root);
            return root;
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
            for (var t = g.transform._parent; t != null; t = t._parent)
                foreach (var c in t.go.comps)
                {
                    var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f == null) continue;
                    var single = !f.FieldType.IsArray && !typeof(IList).IsAssignableFrom(f.FieldType);
                    var element = single ? f.FieldType : f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                    var item = element == typeof(GameObject) ? g : element == typeof(Transform) ? g.transform : (object)g.comps.First(k => element.IsInstanceOfType(k));
                    if (single)
                    {
                        // A single field: this child takes the place of the field's blank placeholder.
                        var old = f.GetValue(c) as GameObject ?? (f.GetValue(c) as Component)?.gameObject;
                        if (old != null && old != g && old.name == field && old.transform._parent == t) Host.Kill(old, true);
                        f.SetValue(c, item);
                        return;
                    }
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

        // An optional reference that the prefab leaves unset: the field stays null, its placeholder dropped.
        static void LeaveEmpty(GameObject g, string field, string file)
        {
            var c = g.comps.FirstOrDefault(k => k.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public) != null)
                ?? throw new InvalidDataException(file + ": no field " + field + " on " + g.name);
            var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public);
            var old = f.GetValue(c) as GameObject ?? (f.GetValue(c) as Component)?.gameObject;
            if (old != null && old.name == field && old.transform._parent == g.transform) Host.Kill(old, true);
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
