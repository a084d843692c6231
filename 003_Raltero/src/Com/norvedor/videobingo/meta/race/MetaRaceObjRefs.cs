/*
 * Holds scene references for the race screen and hands them out by array index, so an index
 * outside an array throws. The collectibles mediator passes character id minus one for NPC views
 * and a list position for collectible slots.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.race
{
	public class MetaRaceObjRefs : MonoBehaviour
	{
		[SerializeField] RaceNPCView[] raceNPCViews;
		[SerializeField] GameObject collectiblesParent;
		[SerializeField] Transform[] collectiblesTransform;
		[SerializeField] GameObject TLCCompletePanel;
		[SerializeField] GameObject hint;


		public RaceNPCView GetNPCViewById(int id)
		{
			return raceNPCViews[id];
		}

		public GameObject GetCollectiblesParent()
		{
			return collectiblesParent;
		}

		public Transform GetCollectiblesTransformById(int id)
		{
			return collectiblesTransform[id];
		}

		public GameObject GetTLCCompletePanel()
		{
			return TLCCompletePanel;
		}

		public GameObject GetHintObj()
		{
			return hint;
		}
	}
}
