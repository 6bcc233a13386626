// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        /// <summary>
        /// Plain reference equality, so a destroyed object is not Equals(null) here, unlike Unity,
        /// whose Equals treats it as null just as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Clone(original, null, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        public static void Destroy(Object obj) { if (obj) EngineHost.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) => EngineHost.Kill(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g && g.transform.parent == null) g.kept = true; // as in Unity, root objects only
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives null in this stub, where
        /// Unity also finds active GameObjects.
        /// </summary>
        public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T)).Cast<T>().ToArray();
        static IEnumerable<Component> Live(Type type) => EngineHost.components.ToArray()
            .Where(c => type.IsInstanceOfType(c) && c && !c.gameObject.IsAsset && c.gameObject.activeInHierarchy);

        // Copies the hierarchy, then the serialized fields with references into it remapped, then wakes the clone.
        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also clone other objects such as materials; this stub throws for anything
            // that is not a GameObject or a Component.
            if (!src) throw new ArgumentException("Instantiate: only a GameObject or a Component can be cloned");
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component c)
                {
                    ((Component)pair.Value).CopyFrom(c);
                    CopyFields(c, pair.Value, map);
                }
            foreach (var c in map.Values.OfType<Component>().ToArray()) c.Sync();
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { activeSelf = s.activeSelf };
            map[s] = g;
            Transform t = g.transform;
            map[s.transform] = t;
            t.Link(parent);
            t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
            foreach (var c in s.components) if (!(c is Transform)) map[c] = g.Attach(c.GetType());
            foreach (var child in s.transform.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        // Public and [SerializeField] fields of the game's classes (and of [Serializable] values they hold).
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        // As Unity's serializer leaves them: no null strings, arrays, lists or [Serializable] values.
        internal static void FillNulls(object o, int depth = 0)
        {
            foreach (var f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || depth > 6) continue;
                object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t.IsValueType ? null : Activator.CreateInstance(t, true);
                if (v == null) continue;
                if (!(v is string || v is IEnumerable)) FillNulls(v, depth + 1);
                f.SetValue(o, v);
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            bool marked = t.IsDefined(typeof(SerializableAttribute), false);
            if (t.Namespace == "UnityEngine") return t.IsValueType || marked;
            return marked && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Namespace == "UnityEngine")) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            object copy = Activator.CreateInstance(t, true);
            if (v is IList list) foreach (object x in list) ((IList)copy).Add(CopyValue(x, map));
            else CopyFields(v, copy, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            transform = (Transform)Attach(typeof(Transform));
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            SyncTree();
        }

        internal void SyncTree() { foreach (var g in Tree()) foreach (var c in g.components.ToArray()) c.Sync(); }
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            FillNulls(c);
            c.gameObject = this;
            components.Add(c);
            EngineHost.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // A second Transform is never added: the existing one is returned, where Unity logs an
            // error and returns null.
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = Attach(type);
            c.Sync();
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Every PrimitiveType gets the cube mesh and a plain Collider here, where Unity gives each
        /// shape its own mesh and a matching collider such as BoxCollider or SphereCollider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            g.AddComponent<MeshFilter>().mesh = Mesh.Cube();
            g.AddComponent<MeshRenderer>().sharedMaterial = Material.Default;
            g.AddComponent<Collider>();
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Sync() { }
        internal virtual void CopyFrom(Component src) { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; Sync(); }
        }
        internal override void CopyFrom(Component src) => on = ((Behaviour)src).on;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        // Brings Awake/OnEnable/OnDisable in line with the object's state (nothing for prefab assets or during a scene build).
        internal override void Sync()
        {
            if (destroyed || EngineHost.building || gameObject.IsAsset) return;
            if (!gameObject.activeInHierarchy) EngineHost.StopRoutines(this);
            else if (!awoken) { awoken = true; EngineHost.Send(this, "Awake"); }
            bool on = !destroyed && gameObject.activeInHierarchy && enabled;
            if (on == live) return;
            live = on;
            EngineHost.Send(this, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Starts and steps the routine even on an inactive object, where Unity logs an error and
        /// starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Coroutine { owner = this, body = routine };
            EngineHost.routines.Add(r);
            EngineHost.Step(r);
            return r;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal bool atEnd, dead;
        internal int frame;
    }

    public sealed class WaitForEndOfFrame { }
}
