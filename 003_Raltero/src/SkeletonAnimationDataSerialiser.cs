/*
 * Overrides the scale and default mix of a Spine skeleton at Start, then reloads it so the new
 * values take effect.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// this class set the default mix and scale of the skeletons.
/// 
/// </summary>
public class SkeletonAnimationDataSerialiser : MonoBehaviour
{
	public float overriddenScale = 2f;
    public float overriddenDefaultMix = .2f;

	// Use this for initialization
	void Start () {
		var skAnim = gameObject.GetComponent<SkeletonAnimation>();
		if( skAnim != null)
		{
            // These values are set on the shared data asset, so every skeleton using that asset
            // sees them.
            skAnim.skeletonDataAsset.scale = overriddenScale;
            skAnim.skeletonDataAsset.defaultMix = overriddenDefaultMix;
            ReloadSkeletonAnimator(skAnim);
        }
		
	}

	/// <summary>
	/// Resets the atlases, then the data asset, then the component, so the rebuilt skeleton reads
	/// the new settings.
	/// </summary>
	void ReloadSkeletonAnimator(SkeletonAnimation skAnim)
	{
        if (skAnim.skeletonDataAsset != null)
		{
            foreach (var atlas in skAnim.skeletonDataAsset.atlasAssets)
			{
				if (atlas != null)
                    atlas.Reset();
			}

            skAnim.skeletonDataAsset.Reset();
		}

        skAnim.Reset();
	}
	
}
