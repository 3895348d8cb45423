// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name ?? ""; } set { _name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // The first live, active loaded script of the type.
        public static T FindObjectOfType<T>() where T : Object
        {
            // Searches only the MonoBehaviours that Host has registered, so asking for a Transform
            // or another built-in component gives null in this stub, unlike Unity, which finds any
            // active loaded object of the type.
            foreach (var b in Host.behaviours) if (b is T t && !b.destroyed && b.gameObject.activeInHierarchy) return t;
            return null;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            foreach (var o in map.Values)
                if (o is Component c) Host.RemapFields(c, map);
            root.transform._parent = null;
            root.name = src.name + "(Clone)";
            if (position != null) { root.transform.position = position.Value; root.transform.rotation = rotation; }
            Host.RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, null) { _active = src._active };
            map[src] = g;
            foreach (var c in src.comps)
            {
                var k = (Component)c.MemberwiseClone();
                k.go = g;
                if (k is Behaviour b) { b.awoken = false; b.live = false; b.started = false; }
                g.comps.Add(k);
                map[c] = k;
                if (k is Transform t) g._transform = t;
                if (k is MonoBehaviour m) Host.behaviours.Add(m);
            }
            g._transform.children = new List<Transform>();
            foreach (var ch in src.transform.children)
            {
                var cg = CloneTree(ch.gameObject, map);
                cg.transform._parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Host.time + t)); }
        public static void DestroyImmediate(Object obj) { Host.Kill(obj, true); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool _active = true;
        internal Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Transform()) { }
        internal GameObject(string name, Transform t)
        {
            this.name = name;
            Host.objects.Add(this);
            if (t == null) return;
            _transform = t; t.go = this; comps.Add(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        internal bool activeInHierarchy { get { return _active && !destroyed && (_transform._parent == null || _transform._parent.go.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value) { _active = value; Host.RefreshTree(this); }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)Host.AddComponent(this, typeof(T), 0); }

        public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public Renderer renderer { get { return go?.renderer; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public T GetComponent<T>() { return go == null ? default(T) : go.GetComponent<T>(); }

        public void SendMessage(string methodName) { Host.Send(go, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Host.Send(go, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Host.Send(go, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(go, methodName, value, true, options); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, live, started;
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; if (go != null) Host.Refresh(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            foreach (var m in Host.Methods(GetType(), methodName))
                if (m.GetParameters().Length == 0)
                    return Host.StartCoroutine(this, m.Invoke(this, null) as IEnumerator, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName) { Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, due = Host.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, due = Host.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one;
        public Vector3 localEulerAngles;

        internal Transform() { }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                for (var p = value; p != null; p = p._parent) if (p == this) return;
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                // Reparenting keeps only the world position here. Local Euler angles and scale
                // stay as they were, so the world rotation can change, unlike Unity, which keeps
                // world rotation and scale as well.
                position = world;
                Host.RefreshTree(go);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, with no parent
            // rotation or scale applied. For example, a parent at (1,0,0) turned 90° about y with
            // a child at local (0,0,1) gives (1,0,1) here, where Unity gives (2,0,0).
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles
        {
            // World Euler angles are the parent's and the local angles added axis by axis, whereas
            // Unity composes rotations as quaternions. The two agree for turns about one shared
            // axis but not in general.
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }
        public Quaternion localRotation { get { return new Quaternion { e = localEulerAngles }; } set { localEulerAngles = value.e; } }
        public Quaternion rotation { get { return new Quaternion { e = eulerAngles }; } set { eulerAngles = value.e; } }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(Vector3 translation) { position = position + translation; }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            float h = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, h) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }
}
