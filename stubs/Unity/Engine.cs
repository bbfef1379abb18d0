// Stand-in for the Unity engine: the frame loop that a host program drives. It calls the scripts'
// messages in Unity's order (Awake, OnEnable, Start, Update, LateUpdate), resumes coroutines,
// sends mouse and 2D contact events, destroys objects at the end of the frame and asks the host
// to load a scene. Settings come from the environment: UNITY_DATA, UNITY_WEB, UNITY_LANGUAGE.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The data folder (Application.persistentDataPath); UNITY_DATA, default ./data.</summary>
        public static string DataFolder = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_DATA") ?? "data");
        /// <summary>Where https://HOST/PATH is sent: WebRoot/HOST/PATH; UNITY_WEB, none means no network.</summary>
        public static string WebRoot = Environment.GetEnvironmentVariable("UNITY_WEB");
        public static SystemLanguage Language =
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;

        public static Action<string> Log = Console.WriteLine;
        /// <summary>Scene asked for by SceneManager.LoadScene; the host builds it after the frame.</summary>
        public static string RequestedScene;
        public static bool QuitRequested;
        public static int FrameCount;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Every object of the scene, in the order made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool loading;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly GameObject[] hover = new GameObject[2], pressed = new GameObject[2];

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
        }

        /// <summary>Empties the scene; objects made until EndScene are woken together, as a loaded scene is.</summary>
        public static void BeginScene()
        {
            foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); routines.Clear(); pendingDestroy.Clear(); contacts.Clear();
            hover[0] = hover[1] = pressed[0] = pressed[1] = null;
            RequestedScene = null;
            UnityEngine.EventSystems.EventSystem.current = null;
            loading = true;
        }

        public static void EndScene()
        {
            loading = false;
            foreach (var o in objects.ToList())
                if (o.transform.parentT == null && o.activeInHierarchy) Activate(o);
        }

        /// <summary>Runs one frame; input (the host's tap on a UI control) is taken after the Starts.</summary>
        public static void Step(Action input = null)
        {
            FrameCount++;
            Time.time += Time.deltaTime;
            foreach (var mb in behaviours.ToList())
                if (!mb.started && mb.IsLive) { mb.started = true; Send(mb, "Start"); }
            try { input?.Invoke(); }
            catch (Exception e) { Log("error: " + e.Message); }
            Contacts();
            MouseEvents();
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.IsLive) Send(mb, "Update");
            Resume(false);
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.IsLive) Send(mb, "LateUpdate");
            Resume(true);
            DestroyPending();
            Input.EndFrame();
        }

        // ---- messages

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var type = mb.GetType();
            if (!messages.TryGetValue((type, message), out var m))
                messages[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Error(type.Name + "." + message, e.InnerException); }
        }

        internal static void Error(string where, Exception e) =>
            Log("error in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

        static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.IsLive) Send(mb, message, args);
        }

        /// <summary>Awake (once) and OnEnable for the enabled components of an object tree that became active.</summary>
        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour a) Send(a, "Awake"); }
            if (c is Behaviour b && !b.enabled) return;
            c.OnEngineEnable();
            if (c is MonoBehaviour mb) Send(mb, "OnEnable");
        }

        /// <summary>Coroutines of an object tree that became inactive are stopped, as in Unity.</summary>
        internal static void Deactivate(GameObject go) =>
            routines.RemoveAll(r => r.owner.gameObject == null || !r.owner.gameObject.activeInHierarchy);

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Error(r.owner.GetType().Name + " coroutine", e); more = false; }
            routines.Remove(r);
            if (!more) return;
            r.wait = r.body.Current;
            r.frame = FrameCount;
            routines.Add(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // A yielded Coroutine or IEnumerator counts here only as a one-frame wait, unlike
                // Unity, which waits until that nested coroutine has finished.
                bool ready = endOfFrame
                    ? r.wait is WaitForEndOfFrame
                    : !(r.wait is WaitForEndOfFrame) && r.frame < FrameCount &&
                      !(r.wait is CustomYieldInstruction y && y.keepWaiting) && !(r.wait is AsyncOperation a && !a.isDone);
                if (ready) Advance(r);
            }
        }

        // ---- destroy

        static void DestroyPending()
        {
            foreach (var o in pendingDestroy.ToList())
            {
                // Destroying sends no OnDisable or OnDestroy here, unlike Unity, which calls both
                // on each script of the destroyed object.
                if (o is GameObject go) DestroyTree(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); if (c is MonoBehaviour mb) behaviours.Remove(mb); }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            routines.RemoveAll(r => r.owner.destroyed);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            // Its contacts end while it still exists, as Unity ends them when a collider goes.
            foreach (var (a, b) in contacts.Where(p => p.Item1.gameObject == go || p.Item2.gameObject == go).ToList())
            {
                contacts.Remove((a, b));
                if (a.gameObject != go) SendToObject(a.gameObject, "OnCollisionExit2D", new Collision2D(go));
                if (b.gameObject != go) SendToObject(b.gameObject, "OnCollisionExit2D", new Collision2D(go));
            }
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            go.destroyed = true;
            foreach (var c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
            objects.Remove(go);
        }

        // ---- input events

        /// <summary>
        /// The objects under the pointer: the nearest 3D collider's and the nearest 2D collider's.
        /// As in Unity, each gets the mouse events on its own.
        /// </summary>
        public static GameObject[] Pick(Vector3 screen)
        {
            var cam = Camera.main;
            var hits = new GameObject[2];
            if (cam == null) return hits;
            var ray = cam.ScreenPointToRay(screen);
            float near3 = float.MaxValue, near2 = float.MaxValue;
            foreach (var go in objects.Where(o => o.activeInHierarchy && o.layer != 2))
                foreach (var col in go.components)
                {
                    if (col is Collider c3 && c3.enabled && c3.bounds.ContainsXY(ray.origin) && c3.bounds.max.z >= ray.origin.z && c3.bounds.min.z < near3)
                    { near3 = c3.bounds.min.z; hits[0] = go; }
                    if (col is Collider2D c2 && c2.enabled && go.transform.position.z >= ray.origin.z && go.transform.position.z < near2 && c2.OverlapPoint(ray.origin))
                    { near2 = go.transform.position.z; hits[1] = go; }
                }
            return hits;
        }

        /// <summary>
        /// Only enter, exit, down and up are sent here; Unity also sends OnMouseOver each frame
        /// under the pointer, OnMouseDrag while held and OnMouseUpAsButton.
        /// </summary>
        static void MouseEvents()
        {
            var over = Pick(Input.mousePosition);
            for (int i = 0; i < 2; i++)
            {
                if (hover[i] != over[i])
                {
                    if (hover[i]) SendToObject(hover[i], "OnMouseExit");
                    if (over[i]) SendToObject(over[i], "OnMouseEnter");
                    hover[i] = over[i];
                }
                if (Input.GetMouseButtonDown(0)) { pressed[i] = over[i]; if (over[i]) SendToObject(over[i], "OnMouseDown"); }
                if (Input.GetMouseButtonUp(0)) { if (pressed[i]) SendToObject(pressed[i], "OnMouseUp"); pressed[i] = null; }
            }
        }

        static void Contacts()
        {
            var all = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>().Where(c => c.enabled && !c.destroyed)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.Body == null && b.Body == null)) continue;
                    if (a.Touches(b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                SendToObject(a.gameObject, message, new Collision2D(b.gameObject));
                SendToObject(b.gameObject, message, new Collision2D(a.gameObject));
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (a) SendToObject(a.gameObject, "OnCollisionExit2D", new Collision2D(b.gameObject));
                if (b) SendToObject(b.gameObject, "OnCollisionExit2D", new Collision2D(a.gameObject));
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 1/60 s in this stub, unlike Unity, where it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public class YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, where it turns true only once the operation
        /// completes.
        /// </summary>
        public virtual bool isDone => true;
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing in this stub and gives an operation that is already done, unlike Unity,
        /// which frees unused assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
