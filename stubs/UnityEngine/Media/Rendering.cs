// Stand-in for UnityEngine (Unity engine) rendering: Renderer family, MeshFilter, Mesh, Material, Shader,
// Texture, Texture2D, RenderTexture, Sprite, Graphics, Projector, Gizmos, Light, Gradient, LayerMask, SortingLayer,
// UnityEngine.Rendering.SortingGroup, UnityEngine.Sprites.DataUtility. Nothing is drawn; objects keep their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every type here only stores what it is given: nothing is drawn, bounds and visibility are
    /// not derived from geometry or cameras, and material and mesh accessors return the shared
    /// objects instead of per-object copies.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] private Material[] _materials = new Material[0]; // set from prefab data ("_materials": ["@asset"])

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// Kept apart from sortingLayerName: setting one does not update the other, unlike Unity,
        /// where both name the same layer.
        /// </summary>
        public int sortingLayerID { get; set; }
        /// <summary>
        /// True for any enabled renderer on an active object, whereas Unity reports whether some
        /// camera sees it.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// Kept as set, whereas Unity computes it in world space from the renderer's geometry.
        /// </summary>
        public Bounds bounds { get; set; }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { _materials = value != null ? new[] { value } : new Material[0]; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        /// <summary>
        /// Returns the shared material itself, so edits reach every renderer that shares it; Unity
        /// gives this renderer its own copy on first access.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Only the array is copied; its entries are the shared materials, not per-renderer copies
        /// as in Unity.
        /// </summary>
        public Material[] materials
        {
            get { return sharedMaterials; }
            set { sharedMaterials = value; }
        }

        private MaterialPropertyBlock _block;

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyFrom(_block);

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = new MaterialPropertyBlock();
            _block.CopyFrom(properties);
        }
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }

    public class SpriteRenderer : Renderer
    {
        private static Material s_DefaultSpriteMaterial;

        /// <summary>A new sprite renderer draws with the shared default sprite material, as in Unity.</summary>
        public SpriteRenderer()
        {
            sharedMaterial = s_DefaultSpriteMaterial != null ? s_DefaultSpriteMaterial : (s_DefaultSpriteMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" });
        }

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, value); }
        }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];

        /// <summary>
        /// Replaces the whole list, so positionCount becomes positions.Length, whereas Unity keeps
        /// positionCount and copies only that many.
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            _positions = (Vector3[])positions.Clone();
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// Same object as sharedMesh, whereas Unity copies the mesh for this filter the first time
        /// mesh is read.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => _vertices.Length;
        public Bounds bounds { get; set; }

        public void Clear()
        {
            _vertices = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            colors32 = new Color32[0];
            triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(_vertices[0], Vector3.zero);
            foreach (var v in _vertices)
                b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>
        /// Does nothing; this mesh keeps no normals.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> Shaders = new Dictionary<string, Shader>();

        /// <summary>The shader of that name (one instance per name).</summary>
        public static Shader Find(string name)
        {
            // An unknown name still gets a new shader, so Find never returns null, whereas Unity
            // returns null when no shader of that name exists.
            if (!Shaders.TryGetValue(name, out var shader))
            {
                shader = new Shader { name = name };
                Shaders[name] = shader;
            }
            return shader;
        }

        /// <summary>A fixed id per property name, numbered in order of first use.</summary>
        public static int PropertyToID(string name)
        {
            lock (PropertyIds)
            {
                if (!PropertyIds.TryGetValue(name, out var id))
                {
                    id = PropertyIds.Count + 1;
                    PropertyIds[name] = id;
                }
                return id;
            }
        }

        internal static string NameOf(int id)
        {
            lock (PropertyIds)
                return PropertyIds.FirstOrDefault(p => p.Value == id).Key;
        }
    }

    /// <summary>Named values of a material (floats, colours, vectors, textures), kept as set.</summary>
    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            values.Clear();
            if (other != null)
                foreach (var kv in other.values)
                    values[kv.Key] = kv.Value;
        }

        public bool isEmpty => values.Count == 0;
        public void Clear() => values.Clear();

        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => values.TryGetValue(nameID, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int nameID, Color value) => values[nameID] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int nameID) => values.TryGetValue(nameID, out var v) && v is Color c ? c : default;
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public void SetVector(string name, Vector4 value) => values[Shader.PropertyToID(name)] = value;
    }

    public class Material : Object
    {
        private readonly MaterialPropertyBlock _values = new MaterialPropertyBlock();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private readonly Dictionary<int, (Vector2 scale, Vector2 offset)> _textureTransforms =
            new Dictionary<int, (Vector2, Vector2)>();

        private Material() : this((Shader)null) { } // a blank material asset (bundle placeholder)

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            _values.CopyFrom(source._values);
            _keywords.UnionWith(source._keywords);
            foreach (var kv in source._textureTransforms)
                _textureTransforms[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public bool enableInstancing { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public string[] shaderKeywords => _keywords.ToArray();

        /// <summary>
        /// True only after a value was set for the name, whereas Unity asks whether the shader
        /// declares the property, set or not.
        /// </summary>
        public bool HasProperty(string name) => _values.values.ContainsKey(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => _values.values.ContainsKey(nameID);

        public void SetFloat(string name, float value) => _values.SetFloat(name, value);
        public void SetFloat(int nameID, float value) => _values.SetFloat(nameID, value);
        public float GetFloat(string name) => _values.GetFloat(name);
        public float GetFloat(int nameID) => _values.GetFloat(nameID);

        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetInt(int nameID, int value) => SetFloat(nameID, value);
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => (int)GetFloat(nameID);

        public void SetColor(string name, Color value) => _values.SetColor(name, value);
        public void SetColor(int nameID, Color value) => _values.SetColor(nameID, value);
        public Color GetColor(string name) => _values.GetColor(name);
        /// <summary>
        /// A value stored by SetVector reads back here as the default colour, whereas Unity keeps
        /// colours and vectors in the same storage.
        /// </summary>
        public Color GetColor(int nameID) => _values.GetColor(nameID);

        public void SetVector(string name, Vector4 value) => _values.SetVector(name, value);
        public void SetVector(int nameID, Vector4 value) => _values.values[nameID] = value;
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public Vector4 GetVector(int nameID) => _values.values.TryGetValue(nameID, out var v) && v is Vector4 x ? x : default;

        public void SetTexture(string name, Texture value) => _values.SetTexture(name, value);
        public void SetTexture(int nameID, Texture value) => _values.values[nameID] = value;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int nameID) => _values.values.TryGetValue(nameID, out var v) ? v as Texture : null;

        public void SetTextureScale(string name, Vector2 value) =>
            _textureTransforms[Shader.PropertyToID(name)] = (value, GetTextureOffset(name));

        public void SetTextureOffset(string name, Vector2 value) =>
            _textureTransforms[Shader.PropertyToID(name)] = (GetTextureScale(name), value);

        public Vector2 GetTextureScale(string name) =>
            _textureTransforms.TryGetValue(Shader.PropertyToID(name), out var t) ? t.scale : Vector2.one;

        public Vector2 GetTextureOffset(string name) =>
            _textureTransforms.TryGetValue(Shader.PropertyToID(name), out var t) ? t.offset : Vector2.zero;

        public void EnableKeyword(string keyword) => _keywords.Add(keyword);
        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => _keywords.Contains(keyword);
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    /// <summary>A texture as an array of pixels (row 0 at the bottom).</summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;
        private byte[] _encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            base.width = width;
            base.height = height;
            format = textureFormat;
            _pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        /// <summary>
        /// Always clamps out-of-range coordinates, whereas Unity clamps or repeats by wrapMode, and
        /// Repeat is the default: with width 4, x 5 reads x 3 here but x 1 in Unity.
        /// </summary>
        public Color GetPixel(int x, int y) => _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;
        public Color[] GetPixels() => (Color[])_pixels.Clone();

        /// <summary>
        /// Copies as many colours as both arrays hold, so a short array fills only the first
        /// pixels, whereas Unity reports an error for an array smaller than the texture.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length));
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

        public bool Resize(int width, int height)
        {
            base.width = width;
            base.height = height;
            _pixels = new Color[width * height];
            return true;
        }

        /// <summary>Keeps the image bytes; no image decoder here, so the size stays as it was.</summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            if (data == null || data.Length == 0)
                return false;
            _encoded = (byte[])data.Clone();
            return true;
        }

        /// <summary>The bytes last loaded by LoadImage; no encoder here.</summary>
        public byte[] EncodeToPNG() => _encoded != null ? (byte[])_encoded.Clone() : new byte[0];
        /// <summary>
        /// quality is ignored: the result is the same stored bytes as EncodeToPNG, not a JPG
        /// encoding.
        /// </summary>
        public byte[] EncodeToJPG(int quality = 75) => EncodeToPNG();

        /// <summary>Nothing is rendered, so the read pixels are clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    _pixels[(destY + y) * width + destX + x] = new Color(0f, 0f, 0f, 0f);
        }
    }

    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> Pool = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool IsCreated() => created;
        private bool created;

        public bool Create() => created = true;
        public void Release() => created = false;

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0,
            RenderTextureFormat format = RenderTextureFormat.Default)
        {
            lock (Pool)
            {
                var texture = Pool.FirstOrDefault(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
                if (texture != null)
                {
                    Pool.Remove(texture);
                    return texture;
                }
            }
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null)
                return;
            lock (Pool)
                Pool.Add(temp);
        }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }

        public Bounds bounds =>
            new Bounds(new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f),
                new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        /// <summary>pivot is given relative (0..1) and kept in pixels, as Unity does.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f,
            uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border
            };
        }
    }

    public static class Graphics
    {
        /// <summary>Nothing is rendered here.</summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
        public float fieldOfView { get; set; } = 30f;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
    }

    /// <summary>Editor scene-view drawing: nothing is drawn, colour and matrix are kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>Colour and alpha keys, blended linearly.</summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } =
            { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys.OrderBy(k => k.time).ToArray();
            this.alphaKeys = alphaKeys.OrderBy(k => k.time).ToArray();
        }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            var ck = colorKeys;
            if (ck.Length > 0)
            {
                if (time <= ck[0].time) c = ck[0].color;
                else if (time >= ck[ck.Length - 1].time) c = ck[ck.Length - 1].color;
                else
                    for (int i = 1; i < ck.Length; i++)
                        if (time <= ck[i].time)
                        {
                            float t = (time - ck[i - 1].time) / (ck[i].time - ck[i - 1].time);
                            c = Color.Lerp(ck[i - 1].color, ck[i].color, t);
                            break;
                        }
            }
            float a = 1f;
            var ak = alphaKeys;
            if (ak.Length > 0)
            {
                if (time <= ak[0].time) a = ak[0].alpha;
                else if (time >= ak[ak.Length - 1].time) a = ak[ak.Length - 1].alpha;
                else
                    for (int i = 1; i < ak.Length; i++)
                        if (time <= ak[i].time)
                        {
                            float t = (time - ak[i - 1].time) / (ak[i].time - ak[i - 1].time);
                            a = Mathf.Lerp(ak[i - 1].alpha, ak[i].alpha, t);
                            break;
                        }
            }
            c.a = a;
            return c;
        }
    }

    /// <summary>A set of the 32 layers as a bit mask.</summary>
    public struct LayerMask
    {
        /// <summary>
        /// Only built-in layers 0 to 5 have entries, so any project-defined layer name gives -1
        /// from NameToLayer and adds no bit in GetMask.
        /// </summary>
        private static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < Names.Length ? Names[layer] : string.Empty;

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }

    /// <summary>The project's sorting layers; only "Default" (id 0) exists here.</summary>
    public struct SortingLayer
    {
        public int id { get; private set; }
        public string name { get; private set; }
        public int value => 0;

        public static SortingLayer[] layers => new[] { new SortingLayer { id = 0, name = "Default" } };

        public static int NameToID(string name) => name == "Default" ? 0 : -1;
        public static string IDToName(int id) => id == 0 ? "Default" : null;
        public static int GetLayerValueFromName(string name) => 0;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility
    {
        /// <summary>The sprite's rect as fractions of its texture (xMin, yMin, xMax, yMax).</summary>
        public static Vector4 GetOuterUV(Sprite sprite)
        {
            if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0)
                return new Vector4(0f, 0f, 1f, 1f);
            var r = sprite.rect;
            float w = sprite.texture.width, h = sprite.texture.height;
            return new Vector4(r.xMin / w, r.yMin / h, r.xMax / w, r.yMax / h);
        }

        /// <summary>The outer UVs moved in by the sprite's border (left, bottom, right, top in pixels).</summary>
        public static Vector4 GetInnerUV(Sprite sprite)
        {
            var outer = GetOuterUV(sprite);
            if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0)
                return outer;
            float w = sprite.texture.width, h = sprite.texture.height;
            var b = sprite.border;
            return new Vector4(outer.x + b.x / w, outer.y + b.y / h, outer.z - b.z / w, outer.w - b.w / h);
        }
    }
}
