/*
 * Fades out one GameObject by swapping it for a frozen image of it. OnEnable makes the object and
 * the quad active and sets a flag. The next LateUpdate renders targetCameras into a texture, shows
 * it on a screen-sized quad and deactivates the object. Every LateUpdate then passes Alpha to the
 * quad's material. OnDisable frees the texture, hides the quad and shows the object again only
 * when Alpha is non-zero. Unlike a one-time size capture, each snapshot reads the current Screen
 * size.
 */
using UnityEngine;

namespace Raltero.Slots.Rendering
{
    public class FadeGameObject : MonoBehaviour
    {
        public Camera[] targetCameras;
        public GameObject GameObjectToHide;
        public GameObject SnapShotObject;
        private MeshFilter MeshFilter;

        [Range(0, 1f)]
        public float Alpha;
        private Material fadeMaterial;
        private Texture2D snapshotTexture;
        private bool snapflag;
        void Awake()
        {
            // Renderer.material returns a per-renderer copy, so the texture and _Alpha set here
            // affect only this quad.
            fadeMaterial = SnapShotObject.GetComponent<MeshRenderer>().material;
            SnapShotObject.SetActive(false);
            MeshFilter = SnapShotObject.GetComponent<MeshFilter>();
        }

        void OnEnable()
        {
            SnapShotObject.SetActive(true);
            // Forced active so the object is present when the deferred snapshot renders.
            GameObjectToHide.SetActive(true);
            // The snapshot waits until LateUpdate instead of running inside OnEnable.
            snapflag = true;
        }

        void OnDisable()
        {
            Destroy(snapshotTexture);
            snapshotTexture = null;
            SnapShotObject.SetActive(false);
            // Alpha of 0 leaves the object hidden, keeping the faded-out state.
            GameObjectToHide.SetActive(Alpha != 0);
        }

        void LateUpdate()
        {
            if (snapflag)
            {
                snapflag = false;
                DoSnapshot();
                // Swapped only after the snapshot, so the capture contains the object and the quad
                // stands in from then on.
                GameObjectToHide.SetActive(false);
                SnapShotObject.SetActive(true);
            }
            fadeMaterial.SetFloat("_Alpha", Alpha);

        }

        void DoSnapshot()
        {
            MeshFilter.mesh = GenerateMesh();

            var rt = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

            // ReadPixels reads from RenderTexture.active; cameras draw in array order into the
            // same texture.
            RenderTexture.active = rt;
            for (int i = 0; i < targetCameras.Length; ++i)
            {
                targetCameras[i].targetTexture = rt;
                targetCameras[i].Render();
                targetCameras[i].targetTexture = null;
            }

            snapshotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
            snapshotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            snapshotTexture.Apply();

            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(rt);
            fadeMaterial.mainTexture = snapshotTexture;
        }

        /// <summary>
        /// Builds a quad at the snapshot object's distance, spanning the first camera's full
        /// screen, in SnapShotObject's local space. targetCameras must be non-empty.
        /// </summary>
        Mesh GenerateMesh()
        {
            Mesh mesh = new Mesh();
            var dist = Vector3.Distance(this.SnapShotObject.transform.position, targetCameras[0].transform.position);

            Vector3 bottomLeft = targetCameras[0].ScreenToWorldPoint(new Vector3(0, 0, dist));
            Vector3 topRight = targetCameras[0].ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, dist));

            bottomLeft = this.SnapShotObject.transform.InverseTransformPoint(bottomLeft);
            topRight = this.SnapShotObject.transform.InverseTransformPoint(topRight);

            var corner0 = bottomLeft;
            // Top-left and bottom-right corners; every corner keeps bottomLeft.z, so the quad is
            // flat in local z.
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
