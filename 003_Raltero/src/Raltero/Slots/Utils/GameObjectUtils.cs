/*
 * Sets the sorting layer and sorting order of a GameObject's Renderer, and by default of every
 * descendant's Renderer, all to the same order value.
 */
using UnityEngine;

namespace Raltero.Slots.Utils { 
	public class GameObjectUtils {

		///<summary>
		///Changes sorting layer to every GameObjects Renderer including child transform's renderers
		///</summary>
		public static void ChangeSortingLayer(GameObject gameObject, int sortingLayerID, int orderInLayer = 0, bool includeChildren = true) {
			// An object without a Renderer is skipped, but its children are still visited.
			if (gameObject.GetComponent<Renderer>() != null) {
				gameObject.GetComponent<Renderer>().sortingLayerID = sortingLayerID;
				gameObject.GetComponent<Renderer>().sortingOrder = orderInLayer;
			}

			if (includeChildren) {
				foreach (Transform child in gameObject.transform) {
					ChangeSortingLayer(child.gameObject, sortingLayerID, orderInLayer, true);
				}
			}
		}
	}
}
