/*
 * Points referenceAtlas at replacementAtlas through its replacement field while this object lives,
 * and clears that link on destroy.
 */
using UnityEngine;

public class UIAtlasFontReference : MonoBehaviour
{
    public UIFont referenceAtlas;
    public UIFont replacementAtlas;
	
	// Use this for initialization
	void Awake ()
    {
        if( referenceAtlas != null && referenceAtlas != null && replacementAtlas != null ) 
        {
            referenceAtlas.replacement = replacementAtlas;
        }
	}
    void OnDestroy()
    {
        if (referenceAtlas != null) referenceAtlas.replacement = null;
    }
}
