// Stand-in for the Unity engine: colliders, ray casts, 2D contacts and the input that the host
// sets. 3D colliders are hit through their bounds along the camera's view; 2D colliders through
// their world-space shapes (boxes and polygon paths).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3(0, 0, 0));

        protected Bounds Around(IEnumerable<Vector3> localPoints)
        {
            var world = localPoints.Select(p => transform.TransformPoint(p)).ToList();
            if (world.Count == 0) return new Bounds(transform.position, new Vector3(0, 0, 0));
            return Bounds.FromMinMax(new Vector3(world.Min(p => p.x), world.Min(p => p.y), world.Min(p => p.z)),
                new Vector3(world.Max(p => p.x), world.Max(p => p.y), world.Max(p => p.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        public override Bounds bounds
        {
            get
            {
                var c = new List<Vector3>();
                foreach (var x in new[] { -0.5f, 0.5f })
                    foreach (var y in new[] { -0.5f, 0.5f })
                        foreach (var z in new[] { -0.5f, 0.5f })
                            c.Add(center + new Vector3(size.x * x, size.y * y, size.z * z));
                return Around(c);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public override Bounds bounds => Around(sharedMesh?.vertices ?? new Vector3[0]);
    }

    public class Collider2D : Behaviour
    {
        internal Rigidbody2D Body => GetComponent<Rigidbody2D>();

        /// <summary>The closed outlines of the shape in world space.</summary>
        internal virtual IEnumerable<Vector2[]> WorldPaths() => new Vector2[0][];

        internal bool OverlapPoint(Vector2 p) => WorldPaths().Count(path => Inside(path, p)) % 2 == 1;

        internal bool Touches(Collider2D other)
        {
            var a = WorldPaths().Where(p => p.Length > 0).ToList();
            var b = other.WorldPaths().Where(p => p.Length > 0).ToList();
            if (a.Count == 0 || b.Count == 0) return false;
            var ba = Bounds.FromMinMax(Min(a.SelectMany(p => p)), Max(a.SelectMany(p => p)));
            var bb = Bounds.FromMinMax(Min(b.SelectMany(p => p)), Max(b.SelectMany(p => p)));
            if (!ba.OverlapsXY(bb)) return false;
            if (a.Any(p => p.Any(v => other.OverlapPoint(v))) || b.Any(p => p.Any(v => OverlapPoint(v)))) return true;
            foreach (var pa in a)
                for (int i = 0; i < pa.Length; i++)
                    foreach (var pb in b)
                        for (int j = 0; j < pb.Length; j++)
                            if (Cross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length])) return true;
            return false;
        }

        static Vector3 Min(IEnumerable<Vector2> ps) => new Vector3(ps.Min(p => p.x), ps.Min(p => p.y), 0);
        static Vector3 Max(IEnumerable<Vector2> ps) => new Vector3(ps.Max(p => p.x), ps.Max(p => p.y), 0);

        static bool Inside(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                    p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float Side(Vector2 p, Vector2 q, Vector2 r) => (q.x - p.x) * (r.y - p.y) - (q.y - p.y) * (r.x - p.x);
            return Side(a, b, c) * Side(a, b, d) < 0 && Side(c, d, a) * Side(c, d, b) < 0;
        }

        protected Vector2[] ToWorld(Vector2[] local) => local.Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override IEnumerable<Vector2[]> WorldPaths()
        {
            Vector2 o = offset, s = size / 2;
            yield return ToWorld(new[] { o + new Vector2(-s.x, -s.y), o + new Vector2(s.x, -s.y), o + new Vector2(s.x, s.y), o + new Vector2(-s.x, s.y) });
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        // A new collider has a small default pentagon, until its paths are set.
        List<Vector2[]> paths = new List<Vector2[]>
        {
            Enumerable.Range(0, 5).Select(i => new Vector2(0.5f * Mathf.Cos(Mathf.PI / 2 + i * 2 * Mathf.PI / 5), 0.5f * Mathf.Sin(Mathf.PI / 2 + i * 2 * Mathf.PI / 5))).ToArray()
        };

        public int pathCount
        {
            get => paths.Count;
            set
            {
                while (paths.Count > value) paths.RemoveAt(paths.Count - 1);
                while (paths.Count < value) paths.Add(new Vector2[0]);
            }
        }

        public Vector2[] points
        {
            get => paths.Count > 0 ? (Vector2[])paths[0].Clone() : new Vector2[0];
            set { pathCount = 1; paths[0] = (Vector2[])value.Clone(); }
        }

        public Vector2[] GetPath(int index) => (Vector2[])paths[index].Clone();
        public void SetPath(int index, Vector2[] points) => paths[index] = (Vector2[])points.Clone();

        internal override IEnumerable<Vector2[]> WorldPaths() => paths.Select(ToWorld);

        /// <summary>The paths in world space, each as a triangle fan from its first point.</summary>
        public Mesh CreateMesh(bool useBodyPosition, bool useBodyRotation)
        {
            var verts = new List<Vector3>();
            var tris = new List<int>();
            foreach (var path in WorldPaths())
            {
                int k = verts.Count;
                verts.AddRange(path.Select(p => (Vector3)p));
                for (int i = 2; i < path.Length; i++) tris.AddRange(new[] { k, k + i - 1, k + i });
            }
            return new Mesh { vertices = verts.ToArray(), triangles = tris.ToArray() };
        }
    }

    /// <summary>
    /// No velocity, gravity or simulation in this stub, unlike Unity, where the body moves under
    /// physics; here it only lets its colliders make contacts.
    /// </summary>
    public sealed class Rigidbody2D : Component { }

    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, ~(1 << 2));

        /// <summary>Nearest enabled 3D collider whose bounds the ray enters (rays run along the camera's view).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var go in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
                foreach (var c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    var b = c.bounds;
                    // The ray's direction is ignored: distance is measured along z from the
                    // origin, unlike Unity, which traces the ray's own direction; a ray starting
                    // inside a box hits at distance 0.
                    float d = Math.Max(0, b.min.z - ray.origin.z);
                    if (b.ContainsXY(ray.origin) && b.max.z >= ray.origin.z && d <= maxDistance && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + d), collider = c };
                    }
                }
            return hitInfo.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>Of the colliders holding the point, the one with the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

        /// <summary>Only the zero-length cast the scripts make: the collider holding the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = OverlapPoint(origin) };
    }

    /// <summary>Mouse and keys, set by the host before each frame; there are no touches.</summary>
    public static class Input
    {
        static bool held, down, up;
        static float wheel;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        /// <summary>
        /// Only the left button exists here; the right and middle buttons always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Only Fire1 is known, and only as the left mouse button; any other name reads false here,
        /// where Unity throws for a button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && held;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

        public static void MoveMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void PressMouse() { held = true; down = true; }
        public static void ReleaseMouse() { held = false; up = true; }
        public static void PressKey(KeyCode key) => keys.Add(key);
        public static void Scroll(float delta) => wheel = delta;

        internal static void EndFrame() { down = up = false; wheel = 0; keys.Clear(); }
    }
}
