using UnityEngine;

// Whenever there are two UIAtlases used (a HD and SD version of the atlas),
// We must have a head trying to explicitly reference the desired version of the atlas
// and load it into memory. This class is attached to the object holding said atlas
// and manages which one is loaded into memory at what time.
public class UIAtlasReference : MonoBehaviour
{
    public UIAtlas referenceAtlas;
    public UIAtlas replacementAtlas;
	
    // Next to unused, replaces reference atlas usage with replacement atlas usage
	void Awake ()
    {
        if( referenceAtlas != null && referenceAtlas != null && replacementAtlas != null ) 
        {
            referenceAtlas.replacement = replacementAtlas;
        }
	}
    // Unload the textures when the game is closing
    void OnDestroy()
    {
        if (referenceAtlas != null) Resources.UnloadAsset(referenceAtlas.texture);
        if (replacementAtlas != null) Resources.UnloadAsset(replacementAtlas.texture);

        if (referenceAtlas != null) referenceAtlas.replacement = null;
     }
}
