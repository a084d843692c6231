/*
 * Toggles a SpriteRenderer between two sprites, each SwapSprite call flipping between Original and
 * Target, starting with Target.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class GenericSpriteSwap : MonoBehaviour
{
	public Sprite Original;
	public Sprite Target;

	private bool swapped;
	private SpriteRenderer sRenderer;

	void Start()
	{
		sRenderer = GetComponent<SpriteRenderer>();
		// With no Original assigned, the sprite already showing at start becomes the one to return
		// to.
		if (Original == null)
		{
			Original = sRenderer.sprite;
		}
	}

	public void SwapSprite()
	{
		if (swapped)
		{
			sRenderer.sprite = Original;
			swapped = false;
		}
		else
		{
			sRenderer.sprite = Target;
			swapped = true;
		}
	}

}
