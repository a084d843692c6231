/*
 * Points one NGUI atlas at a replacement while this object lives. On destroy, it unloads both
 * atlases' textures and then clears the link.
 */
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public class UIAtlasReference : MonoBehaviour
    {
        public UIAtlas referenceAtlas;
        public UIAtlas replacementAtlas;

        private void Awake()
        {
            // The replacement is set only when both atlases are assigned.
            if(referenceAtlas != null && referenceAtlas != null && replacementAtlas != null)
                referenceAtlas.replacement = replacementAtlas;
        }

        private void OnDestroy()
        {
            if(referenceAtlas != null)
            {
                Resources.UnloadAsset(referenceAtlas.texture);
            }
            if(replacementAtlas != null)
            {
                Resources.UnloadAsset(replacementAtlas.texture);
            }
            if(referenceAtlas != null)
            {
                referenceAtlas.replacement = null;
            }
        }
    }
}
