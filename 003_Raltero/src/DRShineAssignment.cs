/*
 * Gives the Projector on this object its own copy of its material, with _TargetTex set to the
 * target sprite's texture; it skips targets that have no SpriteRenderer.
 */
using UnityEngine;

public class DRShineAssignment : MonoBehaviour
{

	[SerializeField]
	private GameObject shineTarget;

	// Use this for initialization
	void Awake()
	{
		SpriteRenderer sr = shineTarget.GetComponent<SpriteRenderer>();
		if (null == sr)
		{
			return;
		}
		Projector proj = GetComponent<Projector>();
		Material mat = new Material(proj.material);
		mat.SetTexture("_TargetTex", sr.sprite.texture);
		proj.material = mat;
	}

}
