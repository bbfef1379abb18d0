// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) with fake null, tags, active state, components, Instantiate and
// Destroy at the end of the frame. The frame loop that calls the scripts is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        public string name { get; set; } = "";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name here, unlike Unity, which adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroy.Add(obj);
        }

        /// <summary>Copies the object tree: every component with its fields, references into the copy remapped.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(go, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.transform.position = go.transform.position;
            copy.transform.eulerAngles = go.transform.eulerAngles;
            copy.transform.localScale = go.transform.lossyScale;
            copy.name = go.name + "(Clone)";
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelf = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            src.transform.CopyLocal(dst.transform);
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                dst.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                // Scripts outside UnityEngine have only their public fields copied, unlike Unity,
                // which also copies private fields marked SerializeField.
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engine ? BindingFlags.NonPublic : 0);
                foreach (var f in t.GetFields(flags))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (!f.IsInitOnly || f.GetValue(src) is Events.UnityEventBase))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Events.UnityEventBase e) return e.Copy(x => map.TryGetValue(x, out var m) ? m : x);
            if (v is Array a)
            {
                var c = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
                return c;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in l) c.Add(CopyValue(item, map));
                return c;
            }
            // Instances of other classes are shared with the original here, unlike Unity, which
            // gives the copy its own copies of serializable classes.
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool awoken;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (var t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public bool activeSelf { get => activeSelfValue; internal set => activeSelfValue = value; }
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            // Deactivating sends no OnDisable here, unlike Unity, which calls it on each enabled
            // script in the tree.
            if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
            if (c is MonoBehaviour mb) { Engine.behaviours.Add(mb); Serialize(mb); }
        }

        /// <summary>As Unity's serialization does, a script's public strings, arrays and lists start empty, not null.</summary>
        static void Serialize(MonoBehaviour mb)
        {
            if (mb.GetType().Namespace?.StartsWith("UnityEngine") == true) return;
            // Only public strings, arrays and lists are filled; Unity also fills private
            // SerializeField fields and creates instances for fields of serializable classes.
            foreach (var f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                var item = t.IsArray ? t.GetElementType() : list ? t.GetGenericArguments()[0] : null;
                if (f.GetValue(mb) != null || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || item != null && (item.IsArray || item.IsGenericType)) continue;
                if (t == typeof(string)) f.SetValue(mb, "");
                else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(item, 0));
                else if (list) f.SetValue(mb, Activator.CreateInstance(t));
            }
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy && GetComponent<T>() is T own && own != null) return own;
            foreach (var child in transform.children)
                if (child.gameObject.GetComponentInChildren<T>() is T found && found != null) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (activeInHierarchy && !Engine.loading) Engine.Wake(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectRef;
        [NonSerialized] internal bool awoken, started;

        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef.transform;
        public string tag { get => gameObjectRef.tag; set => gameObjectRef.tag = value; }
        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObjectRef.GetComponentInChildren<T>();

        /// <summary>Called by the frame loop when the component becomes active and enabled.</summary>
        internal virtual void OnEngineEnable() { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                // Turning a script off sends no OnDisable here, unlike Unity.
                if (enabledValue == value) return;
                enabledValue = value;
                if (value && gameObject != null && gameObject.activeInHierarchy && !Engine.loading) Engine.Wake(this);
            }
        }
        internal bool IsLive => !destroyed && enabledValue && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Engine.Log(message?.ToString() ?? "Null");

        /// <summary>
        /// The first step runs here even on an inactive object, unlike Unity, which refuses to
        /// start the coroutine there and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localEuler;
        Vector3 localScl = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localEuler; set => localEuler = value; }

        float WorldAngle => localEuler.z + (parentT?.WorldAngle ?? 0);
        public Vector3 lossyScale => parentT == null ? localScl : Mul(parentT.lossyScale, localScl);

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        /// <summary>Rotation as Euler angles; only z turns the object (a 2D app), read back in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(localEuler.x), Wrap(localEuler.y), Wrap(WorldAngle));
            set => localEuler = new Vector3(value.x, value.y, value.z - (parentT?.WorldAngle ?? 0));
        }

        public Vector3 right
        {
            get { float a = WorldAngle * Mathf.Deg2Rad; return new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0); }
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentT == null ? Engine.objects.Where(o => o.transform.parentT == null).ToList().IndexOf(gameObject) : parentT.children.IndexOf(this);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            float angle = WorldAngle;
            bool wasActive = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localEuler.z = angle - (parent?.WorldAngle ?? 0);
                localScl = parent == null ? scale : Div(scale, parent.lossyScale);
            }
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
            if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var s = Mul(lossyScale, p);
            float a = WorldAngle * Mathf.Deg2Rad, c = Mathf.Cos(a), n = Mathf.Sin(a);
            return position + new Vector3(s.x * c - s.y * n, s.x * n + s.y * c, s.z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var d = p - position;
            float a = -WorldAngle * Mathf.Deg2Rad, c = Mathf.Cos(a), n = Mathf.Sin(a);
            return Div(new Vector3(d.x * c - d.y * n, d.x * n + d.y * c, d.z), lossyScale);
        }

        internal virtual void CopyLocal(Transform to)
        {
            to.localPos = localPos;
            to.localEuler = localEuler;
            to.localScl = localScl;
        }

        static float Wrap(float a) => ((a % 360f) + 360f) % 360f;
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        /// <summary>
        /// Centred on the object and as large as sizeDelta whatever the pivot and anchors, unlike
        /// Unity, which derives the rect from both.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        internal override void CopyLocal(Transform to)
        {
            base.CopyLocal(to);
            ((RectTransform)to).sizeDelta = sizeDelta;
        }
    }
}
