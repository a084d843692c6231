/*
 * Replaces live cameras with a frozen image that can be faded. OnEnable renders camerasToRender
 * once into a temporary render texture and copies it into a Texture2D. That texture is shown on a
 * screen-filling quad built on SnapShotObject, and camerasToHide are turned off. Each LateUpdate
 * passes Alpha to the material's _Alpha. OnDisable frees the texture, hides the quad and turns the
 * hidden cameras back on only when Alpha is non-zero. Screen size is read once in Awake, so every
 * snapshot uses that size.
 */
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    public class FadeCamera : MonoBehaviour
    {
        public Camera[] camerasToRender;
        public Camera[] camerasToHide;

        public Renderer SnapShotObject;
        private MeshFilter MeshFilter;

        [Range(0, 1f)]
        public float Alpha;
        private Material fadeMaterial;
        private Texture2D snapshotTexture;

        private int screenWidth;
        private int screenHeight;

        void Awake()
        {
            // Later resolution changes are not picked up; the render texture, texture and quad
            // keep this size.
            this.screenWidth = Screen.width;
            this.screenHeight = Screen.height;
            // sharedMaterial is the asset shared by every renderer using it, so the texture and
            // _Alpha set here affect all of them.
            fadeMaterial = SnapShotObject.GetComponent<MeshRenderer>().sharedMaterial;
            SnapShotObject.enabled = false;
            MeshFilter = SnapShotObject.GetComponent<MeshFilter>();
        }

        void OnEnable()
        {
            // Snapshot is taken before the cameras are hidden, so it still contains their output.
            DoSnapshot();
            SnapShotObject.enabled = true;
            for (int i = 0; i < camerasToHide.Length; ++i)
            {
                camerasToHide[i].enabled = false;
            }
        }

        void OnDisable()
        {
            Destroy(snapshotTexture);
            snapshotTexture = null;
            SnapShotObject.enabled = false;
            for (int i = 0; i < camerasToHide.Length; ++i)
            {
                // With Alpha at 0 the cameras stay off, leaving the view faded out.
                camerasToHide[i].enabled = (Alpha != 0);
            }
        }

        void LateUpdate()
        {
            fadeMaterial.SetFloat("_Alpha", Alpha);
        }

        void DoSnapshot()
        {
            MeshFilter.mesh = GenerateMesh();

            // 24-bit depth buffer so the cameras depth-test normally while rendering into it.
            var rt = RenderTexture.GetTemporary(this.screenWidth, this.screenHeight, 24, RenderTextureFormat.ARGB32);

            // ReadPixels reads from RenderTexture.active. Cameras draw in array order, so later
            // ones draw over earlier ones.
            RenderTexture.active = rt;
            for (int i = 0; i < camerasToRender.Length; ++i)
            {
                camerasToRender[i].targetTexture = rt;
                camerasToRender[i].Render();
                // Cleared so the camera renders to the screen again.
                camerasToRender[i].targetTexture = null;
            }

            snapshotTexture = new Texture2D(this.screenWidth, this.screenHeight, TextureFormat.ARGB32, false);
            snapshotTexture.ReadPixels(new Rect(0, 0, this.screenWidth, this.screenHeight), 0, 0);
            snapshotTexture.Apply();

            RenderTexture.active = null;
            // Reset before release so the freed temporary texture is not left as the active
            // target.
            RenderTexture.ReleaseTemporary(rt);
            fadeMaterial.mainTexture = snapshotTexture;
        }

        /// <summary>
        /// Builds a quad at the snapshot object's distance from the first camera, covering that
        /// camera's full screen, with UVs running corner to corner. Corners are converted into
        /// SnapShotObject's local space because the mesh is drawn with its transform.
        /// camerasToRender must be non-empty.
        /// </summary>
        Mesh GenerateMesh()
        {
            Mesh mesh = new Mesh();
            // Straight-line distance, used as the depth along the camera's forward axis.
            var dist = Vector3.Distance(this.SnapShotObject.transform.position, camerasToRender[0].transform.position);

            Vector3 bottomLeft = camerasToRender[0].ScreenToWorldPoint(new Vector3(0, 0, dist));
            Vector3 topRight = camerasToRender[0].ScreenToWorldPoint(new Vector3(this.screenWidth, this.screenHeight, dist));

            bottomLeft = this.SnapShotObject.transform.InverseTransformPoint(bottomLeft);
            topRight = this.SnapShotObject.transform.InverseTransformPoint(topRight);

            var corner0 = bottomLeft;
            // corner1 is top-left and corner3 is bottom-right; every corner takes bottomLeft.z, so
            // the quad is flat in local z.
            var corner1 = new Vector3(bottomLeft.x, topRight.y, bottomLeft.z);
            var corner2 = topRight;
            var corner3 = new Vector3(topRight.x, bottomLeft.y, bottomLeft.z);

            mesh.vertices = new[] { corner0, corner1, corner2, corner3 };
            mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
            mesh.uv = new[]{
                new Vector2(0, 0),
                new Vector2(0, 1),
                new Vector2(1, 1),
                new Vector2(1, 0)
            };

            return mesh;
        }
    }
}
