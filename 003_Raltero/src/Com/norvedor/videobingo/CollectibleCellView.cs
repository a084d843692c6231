/*
 * Bingo collectible cell view that is ordered by its id and can be re-centred and re-shown on
 * reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
	public class CollectibleCellView : VBSceneView, IComparable<CollectibleCellView>
	{
		public int id;
		
		public Image collectibleImage;
		public override bool InitView()
		{
			return base.InitView();
		}

		/// <summary>
		/// Ordering by id lets List.Sort arrange cells, as PathFinderCellsView does, e.g. ids 3, 1,
		/// 2 sort to 1, 2, 3.
		/// </summary>
		public int CompareTo(CollectibleCellView other)
		{
			return id.CompareTo(other.id);
		}

		public override void ResetView(ResetViewVO vo)
		{
			base.ResetView(vo);
			collectibleImage.gameObject.transform.localPosition = Vector3.zero;
			collectibleImage.gameObject.SetActive(true);
		}

		public override void Cleanup()
		{
			try
			{
				// Destroys the Image component only; errors are logged, not rethrown.
				UnityEngine.Object.Destroy(collectibleImage);
				base.Cleanup();
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[CollectibleCellView]: Cleanup: Error",e));
			}
		}
	}
}
