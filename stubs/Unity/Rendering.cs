// Stand-in for the Unity engine: textures with real pixels (PNG and JPG through StbImageSharp and
// StbImageWriteSharp), render textures, materials, meshes, renderers, the line renderer and the
// orthographic camera. There is no renderer: Camera.Render only clears its target texture to the
// camera's background colour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public abstract class Texture : Object
    {
        [NonSerialized] internal Color32[] px = new Color32[0];
        [NonSerialized] internal int w, h;
        public int width => w;
        public int height => h;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }

        internal void Resize(int width, int height, Color32 fill)
        {
            w = width; h = height;
            px = Enumerable.Repeat(fill, w * h).ToArray();
        }

        /// <summary>Bilinear sample at (u, v) in 0..1 from the bottom-left corner.</summary>
        internal Color Sample(float u, float v)
        {
            float x = Math.Clamp(u * w - 0.5f, 0, w - 1), y = Math.Clamp(v * h - 0.5f, 0, h - 1);
            int x0 = (int)x, y0 = (int)y, x1 = Math.Min(x0 + 1, w - 1), y1 = Math.Min(y0 + 1, h - 1);
            float fx = x - x0, fy = y - y0;
            Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            return Lerp(Lerp(px[y0 * w + x0], px[y0 * w + x1], fx), Lerp(px[y1 * w + x0], px[y1 * w + x1], fx), fy);
        }
    }

    public sealed class Texture2D : Texture
    {
        [NonSerialized] readonly bool alpha;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored and no mip levels are kept, unlike Unity, which allocates them when
        /// it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            alpha = textureFormat != TextureFormat.RGB24;
            Resize(width, height, new Color32(205, 205, 205, 255));
        }

        int Wrap(int v, int size)
        {
            if (v >= 0 && v < size) return v;
            if (wrapMode == TextureWrapMode.Clamp) return Math.Clamp(v, 0, size - 1);
            int r = ((v % size) + size) % size;
            if (wrapMode == TextureWrapMode.Mirror && ((v < 0 ? -v - 1 : v) / size) % 2 == 1) r = size - 1 - r;
            return r;
        }

        Color32 Store(Color c) { Color32 s = c; if (!alpha) s.a = 255; return s; }

        public Color GetPixel(int x, int y) => w == 0 ? Color.clear : px[Wrap(y, h) * w + Wrap(x, w)];
        public void SetPixel(int x, int y, Color color) { if (w > 0) px[Wrap(y, h) * w + Wrap(x, w)] = Store(color); }
        public Color[] GetPixels() => px.Select(p => (Color)p).ToArray();

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
                throw new ArgumentException("Texture rectangle is out of bounds");
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = px[(y + j) * w + x + i];
            return r;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != px.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < px.Length; i++) px[i] = Store(colors[i]);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Texture rectangle is out of bounds");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) px[(y + j) * w + x + i] = Store(colors[j * blockWidth + i]);
        }

        /// <summary>
        /// Does nothing, because pixels are read straight from the array; in Unity, Apply is needed
        /// to upload changes to the graphics card.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        /// <summary>Copies from RenderTexture.active, rows from the bottom.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            // Throws when no render texture is active, unlike Unity, which then reads from the
            // screen.
            if (rt == null) throw new InvalidOperationException("ReadPixels needs an active RenderTexture");
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j, dx = destX + i, dy = destY + j;
                    if (sx < rt.width && sy < rt.height && dx < w && dy < h) px[dy * w + dx] = Store(rt.px[sy * rt.width + sx]);
                }
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                w = img.Width; h = img.Height;
                px = new Color32[w * h];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int s = ((h - 1 - y) * w + x) * 4;
                        px[y * w + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
                    }
                return true;
            }
            catch (Exception) { return false; }
        }

        byte[] TopDown(int components)
        {
            var data = new byte[w * h * components];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var p = px[(h - 1 - y) * w + x];
                    int d = (y * w + x) * components;
                    data[d] = p.r; data[d + 1] = p.g; data[d + 2] = p.b;
                    if (components == 4) data[d + 3] = p.a;
                }
            return data;
        }

        public byte[] EncodeToPNG()
        {
            using var s = new MemoryStream();
            new ImageWriter().WritePng(TopDown(alpha ? 4 : 3), w, h, alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, s);
            return s.ToArray();
        }

        public byte[] EncodeToJPG() => EncodeToJPG(75);

        public byte[] EncodeToJPG(int quality)
        {
            using var s = new MemoryStream();
            new ImageWriter().WriteJpg(TopDown(3), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlue, s, quality);
            return s.ToArray();
        }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex.LoadImage(data);
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        /// <summary>
        /// depth is ignored and no depth buffer is kept.
        /// </summary>
        public RenderTexture(int width, int height, int depth) => Resize(width, height, new Color32(0, 0, 0, 255));
    }

    public static class Graphics
    {
        /// <summary>Scales the source into the destination (bilinear).</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                    dest.px[y * dest.width + x] = source.width == 0 ? new Color32(0, 0, 0, 255) : (Color32)source.Sample((x + 0.5f) / dest.width, (y + 0.5f) / dest.height);
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    /// <summary>The one stand-in camera device; its picture is blank.</summary>
    public sealed class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Stand-in camera" } };
        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }
        public WebCamTexture() => Resize(640, 480, new Color32(0, 0, 0, 255));
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class Sprite : Object { }
    public class Shader : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        /// <summary>
        /// Both do nothing here, since this mesh keeps no bounds or normals.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        Material shared;
        [NonSerialized] bool instanced;

        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }

        /// <summary>Like Unity, the first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public bool useWorldSpace { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public int numCapVertices { get; set; }

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public Vector3 GetPosition(int index) => positions[index];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public void BakeMesh(Mesh mesh, Camera camera) => BakeMesh(mesh, camera, false);

        /// <summary>
        /// A quad per segment, as wide as the line there: vertices (start+, start-, end+, end-) and
        /// triangles (0,1,2) and (2,1,3), so each segment's outline is one closed loop.
        /// </summary>
        public void BakeMesh(Mesh mesh, Camera camera, bool useTransform)
        {
            var verts = new List<Vector3>();
            var tris = new List<int>();
            for (int i = 0; i + 1 < positions.Length; i++)
            {
                Vector3 a = positions[i], b = positions[i + 1];
                var d = ((Vector2)(b - a)).magnitude;
                var n = d == 0 ? new Vector3(0, 0, 0) : new Vector3(-(b.y - a.y) / d, (b.x - a.x) / d, 0);
                float wa = Width(i), wb = Width(i + 1);
                int k = verts.Count;
                verts.AddRange(new[] { a + n * (wa / 2), a - n * (wa / 2), b + n * (wb / 2), b - n * (wb / 2) });
                tris.AddRange(new[] { k, k + 1, k + 2, k + 2, k + 1, k + 3 });
            }
            if (useTransform) verts = verts.Select(v => transform.InverseTransformPoint(v)).ToList();
            mesh.vertices = verts.ToArray();
            mesh.triangles = tris.ToArray();
        }

        float Width(int i) => positions.Length < 2 ? startWidth : startWidth + (endWidth - startWidth) * i / (positions.Length - 1);
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; } = Color.white;
        public RenderTexture targetTexture { get; set; }

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        int PixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        int PixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        /// <summary>No scene is drawn (the renderer is not rebuilt): the target is cleared to the background colour.</summary>
        public void Render()
        {
            if (targetTexture != null) targetTexture.Resize(targetTexture.width, targetTexture.height, backgroundColor);
        }

        /// <summary>
        /// Always maps as an unrotated orthographic camera looking along +Z, with orthographic,
        /// fieldOfView and rotation unused, whereas Unity uses a perspective projection when
        /// orthographic is false. Example at 1280×720 with size 5 and the camera at the origin:
        /// screen x 1280 gives (1 − 0.5) × 2 × 5 × 1280/720 ≈ 8.89.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x / PixelWidth - 0.5f) * 2 * orthographicSize * PixelWidth / PixelHeight,
                p.y + (position.y / PixelHeight - 0.5f) * 2 * orthographicSize, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(((position.x - p.x) / (2 * orthographicSize * PixelWidth / PixelHeight) + 0.5f) * PixelWidth,
                ((position.y - p.y) / (2 * orthographicSize) + 0.5f) * PixelHeight, position.z - p.z);
        }

        /// <summary>
        /// The ray always points along +Z from the near-plane point, whatever the camera's
        /// rotation, unlike Unity, which takes the direction from the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            pos.z = nearClipPlane;
            return new Ray(ScreenToWorldPoint(pos), Vector3.forward);
        }
    }
}
