// Stand-in for UnityEngine (Unity engine) cameras and canvases: Camera (with its projection maths), Canvas,
// CanvasGroup, CanvasRenderer, RenderMode, RectTransformUtility. Nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Camera derives its projection and its world, viewport and screen conversions from its own
    /// fields, its transform and the size of its target texture or Screen, with every screen
    /// conversion passing through viewport space; Canvas, CanvasGroup and CanvasRenderer only keep
    /// the values given to them, and RectTransformUtility measures rects by their world corners,
    /// mapped to the screen through a camera or taken as raw x and y when the camera is null.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        private Matrix4x4? _projection;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main =>
            FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");

        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }

        /// <summary>The viewport as fractions of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }

        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

        /// <summary>The set matrix, else an orthographic or perspective projection from the camera's values.</summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (_projection.HasValue)
                    return _projection.Value;
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    float w = orthographicSize * aspect, h = orthographicSize;
                    return new Matrix4x4 { m00 = 1f / w, m11 = 1f / h, m22 = -2f / (f - n), m23 = -(f + n) / (f - n), m33 = 1f };
                }
                float cot = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Matrix4x4 { m00 = cot / aspect, m11 = cot, m22 = -(f + n) / (f - n), m23 = -2f * f * n / (f - n), m32 = -1f };
            }
            set { _projection = value; }
        }

        public void ResetProjectionMatrix() => _projection = null;

        /// <summary>
        /// Render does nothing in this stub, whereas Unity draws the camera's view on the spot.
        /// </summary>
        public void Render() { }

        // Half extents of the view at a distance z in front of the camera.
        private Vector2 HalfExtents(float z)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var half = HalfExtents(local.z);
            if (half.x == 0f || half.y == 0f)
                return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2f * half.x) + 0.5f, local.y / (2f * half.y) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var half = HalfExtents(position.z);
            var local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

        public Ray ViewportPointToRay(Vector3 position)
        {
            var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
                return new Ray(near, transform.forward);
            return new Ray(transform.position, near - transform.position);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool overrideSorting { get; set; }
        public bool pixelPerfect { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;

        /// <summary>The top-most canvas among this one and its parents.</summary>
        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null)
                        root = c;
                }
                return root;
            }
        }

        /// <summary>
        /// An empty body: Unity recomputes the layout of every canvas here, while this stub updates
        /// nothing.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class CanvasRenderer : Component
    {
        private float _alpha = 1f;
        private Color _color = Color.white;

        public bool cull { get; set; }
        public void SetAlpha(float alpha) => _alpha = alpha;
        public float GetAlpha() => _alpha;
        public void SetColor(Color color) => _color = color;
        public Color GetColor() => _color;
    }

    public static class RectTransformUtility
    {
        private static Vector2 ToScreen(Camera cam, Vector3 world) =>
            cam == null ? new Vector2(world.x, world.y) : (Vector2)cam.WorldToScreenPoint(world);

        /// <summary>Whether the screen point falls inside the rect's four corners as seen by the camera (null: overlay).</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            var p = corners.Select(c => ToScreen(cam, c)).ToArray();
            // Inside a convex quad: the point is on the same side of all four edges.
            bool? sign = null;
            for (int i = 0; i < 4; i++)
            {
                var a = p[i];
                var b = p[(i + 1) % 4];
                float cross = (b.x - a.x) * (screenPoint.y - a.y) - (b.y - a.y) * (screenPoint.x - a.x);
                if (cross == 0f)
                    continue;
                bool s = cross > 0f;
                if (sign.HasValue && sign.Value != s)
                    return false;
                sign = s;
            }
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null
                ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z)
                : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, (rect.position - cam.transform.position).magnitude));
            localPoint = rect.InverseTransformPoint(world);
            // Always true in this stub, unlike Unity, which returns false when the ray from the
            // screen point misses the rect's plane; the world point is also taken at the camera's
            // distance from the rect's position rather than where that ray meets the plane.
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => ToScreen(cam, worldPoint);

        /// <summary>Bounds of the child and all rects under it, in the root's local space.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var rects = child.GetComponentsInChildren<RectTransform>(false);
            if (rects.Length == 0)
                return new Bounds(Vector3.zero, Vector3.zero);
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            var corners = new Vector3[4];
            foreach (var r in rects)
            {
                r.GetWorldCorners(corners);
                foreach (var c in corners)
                {
                    var local = root.InverseTransformPoint(c);
                    min = Vector3.Min(min, local);
                    max = Vector3.Max(max, local);
                }
            }
            var bounds = new Bounds(min, Vector3.zero);
            bounds.Encapsulate(max);
            return bounds;
        }

        public static Bounds CalculateRelativeRectTransformBounds(Transform trans) => CalculateRelativeRectTransformBounds(trans, trans);
    }
}
