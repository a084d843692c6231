/*
 * Every frame, in edit and play mode, writes one color onto each listed SpriteRenderer, tinting
 * the group together and overwriting colors set on them elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
[ExecuteInEditMode]
public class SpriteGroupsCustom : MonoBehaviour
{
	[Tooltip("The sprite group: Drag game objects that have sprite renderers attached from the hierarchy into this list.")]
	public List<SpriteRenderer> SpriteRenderList;
	[Tooltip("Set the color for this sprite group.")]
	public Color color = Color.white;

	void Update () {
		if (SpriteRenderList != null)
		{
			for (int index = 0; index < SpriteRenderList.Count; index++)
			{
				SpriteRenderList[index].color = color;
			}
		}
	}

}
