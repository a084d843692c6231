/*
 * Collects every CollectibleCellView under this object, inactive ones included, and initialises
 * them in ascending id order.
 */
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo
{
	public class PathFinderCellsView : VBView
	{
		private List<CollectibleCellView> _collectibleCellViews;

		public override bool InitView()
		{
			_collectibleCellViews = new List<CollectibleCellView>(Utility.GetComponentsInChildren<CollectibleCellView>(gameObject,true));
			// Uses CollectibleCellView.CompareTo, so the list is ordered by id.
			_collectibleCellViews.Sort();
			
			foreach (var c in _collectibleCellViews)
			{
				c.Init();
			}

			return true;
		}

		public override void Cleanup()
		{
			// InitView must have run first, since the list is created there.
			_collectibleCellViews.Clear();
			_collectibleCellViews = null;
			base.Cleanup();
		}
	}
}
