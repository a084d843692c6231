/*
 * Holds one lane's scene data and the drawing helpers its mediator calls. The data are spawn
 * anchors, end markers, draw order and the slot list. The helpers place blasts, float award text,
 * convert screen points into lane space and fly a shot in from the top of the screen. Each slot
 * pairs a SpawnId with the zombie in it; a null object means the slot is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	/// <summary>
	/// Editor-set pair of a spawn id and the Transform that zombies are parented to.
	/// </summary>
	[System.Serializable]
	public class SpawnPosition
	{
		public int posId = 0;
		public Transform position = null;
	}
	
	public class ZombieLaneData
	{
		public SpawnId Id;
		public GameObject zombieObj;

		public ZombieLaneData(SpawnId id, GameObject zombieObj)
		{
			this.Id = id;
			this.zombieObj = zombieObj;
		}
	}

	public class LaneView : VBSceneView
	{
		public int laneId = 0;
		public int layerOrder = 0;

		public List<SpawnPosition> _spawnPositions = new List<SpawnPosition>();
		
		public Transform leftEndMarker;
		public Transform rightEndMarker;

		private int _zombieCountInLane;

		public List<ZombieLaneData> zombiesInLane;

		/// <summary>
		/// Recounts occupied slots on every read; zombiesInLane must already exist, and
		/// LaneMediator.OnInit creates it.
		/// </summary>
		public int zombieCountInLane
		{
			get
			{
				_zombieCountInLane = 0;
				foreach (ZombieLaneData zomData in zombiesInLane)
				{
					if (zomData.zombieObj != null)
						_zombieCountInLane++;
				}
				return _zombieCountInLane;
			}
		}

		internal Signal ShootAnimCompleteSignal;
		internal Signal ExplosionAnimCompleteSignal;

		public override bool InitView()
		{
			// The signals are created here, so PlayShootAnimation must not run before InitView.
			ShootAnimCompleteSignal = new Signal();
			ExplosionAnimCompleteSignal = new Signal();
			base.InitView();


			return true;
		}

		public override void ResetView(ResetViewVO vo)
		{
			base.ResetView(vo);
		}

		public void PlayExplosionAnimation(GameObject blast, Vector3 location)
		{
			blast.transform.parent = this.transform;
			blast.transform.localScale = Vector3.one;
			blast.transform.localPosition = location;
			// Drawn at layerOrder + 10 so the blast sits above the lane's zombies, which use
			// layerOrder. It plays the one-shot "Blast" animation on the first child's skeleton.
			blast.GetComponentInChildren<MeshRenderer>().sortingOrder = layerOrder + 10;
			blast.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "Blast", false);
			blast.transform.SetAsLastSibling();
		}

		public void ShowAwardText(GameObject prefabObj, string text, Vector3 location, Color color)
		{
			CoinAnimator.ShowTextFloatEffect(prefabObj, this.transform, text, 1f, location, new Vector3(0.02f, 0.02f, 0.02f), color, null);
		}

		public Vector3 ScreenToLocalPoint(Vector2 pos)
		{
			// The screen point goes through the main camera into world space, then into this
			// lane's local space. Its z is replaced by the lane's own local z.
			Vector3 startPos = transform.localPosition;
			Vector3 newPos = new Vector3(pos.x, pos.y, 0);
			newPos = Camera.main.ScreenToWorldPoint(newPos);
			newPos = this.transform.InverseTransformPoint(newPos);
			newPos.z = startPos.z;
			return newPos;
		}

		public void PlayShootAnimation(GameObject shootObj, Vector3 location)
		{
			shootObj.transform.parent = this.transform;
			shootObj.transform.localScale = Vector3.one;

			Vector3 localEndPos = location;
			shootObj.transform.localPosition = localEndPos;

			// The shot starts at the end position's x but at the screen's top edge in local space.
			// It moves to the end position in 0.3 s, then dispatches ShootAnimCompleteSignal.
			Vector3 anchorPos = new Vector3(0, Screen.height, 0);
			anchorPos = Camera.main.ScreenToWorldPoint(anchorPos);
			anchorPos = shootObj.transform.parent.InverseTransformPoint(anchorPos);
			Vector3 localStartPos = shootObj.transform.localPosition;
			localStartPos.y = anchorPos.y;
			shootObj.transform.localPosition = localStartPos;
			shootObj.transform.SetAsLastSibling();

			LeanTween.moveLocal(shootObj, localEndPos, 0.3f).setEase(LeanTweenType.linear).setOnComplete(() =>
			{
				ShootAnimCompleteSignal.Dispatch();
			});
		}
	}
}
