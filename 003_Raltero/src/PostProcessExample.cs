/*
 * Blits each rendered frame through the assigned material, and disables itself when none is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PostProcessExample : MonoBehaviour
{
	public Material PostProcessMat;

	void Awake()
	{
		if (PostProcessMat == null)
		{
			enabled = false;
			return;
		}

		PostProcessMat.mainTexture = PostProcessMat.mainTexture;
	}

	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src, dest, PostProcessMat);
	}
}
