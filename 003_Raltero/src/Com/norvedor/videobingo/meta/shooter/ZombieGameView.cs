/*
 * Shows the pumpkin count and zombie progress, exposes the editor-set asset cache and object pool,
 * and initialises every nested scene view when it is initialised itself.
 */
using System;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieGameView : VBSceneView
	{
		public Text _TxtPumpkinCount;
		public Text _TxtZombieCount;
		public Slider _SliderZombieCount;

		public GameObject _ZombieCounter;

		[SerializeField]
		private MetagameShooterReferenceCache _assets;
		internal MetagameShooterReferenceCache AssetList
		{
			get { return _assets; }
		}

		[SerializeField]
		private ObjectPoolManager _pooledObjects;
		internal ObjectPoolManager ObjectPool
		{
			get { return _pooledObjects; }
		}

		public override bool InitView()
		{
			base.InitView();

			InitChildViews(this.gameObject);

			return true;
		}

		private void InitChildViews(GameObject go)
		{
			try
			{
				VBSceneView[] childViews = go.GetComponentsInChildren<VBSceneView>();
				foreach (VBSceneView view in childViews)
				{
					// GetComponentsInChildren also returns this object, so it is skipped rather
					// than initialised a second time.
					if (view.gameObject != this.gameObject)
						view.Init();
				}
			}
			catch(Exception e)
			{
				// Errors from a child's Init are logged with their message only and are not
				// rethrown.
				VBLog.LogHandledException(new Exception("[ZombieGameView]: InitChildViews Exception " + e.Message));
			}
		}

		public void UpdatePumpkinCount(int count)
		{
			_TxtPumpkinCount.text = count.ToString();
		}

		public void UpdateZombieCount(int count, int total)
		{
			_TxtZombieCount.text = string.Format("{0}/{1}", count, total);
			// For example, 3 of 12 shows "3/12" and a slider value of 0.25. Because the division
			// is in float, a total of 0 gives infinity or NaN rather than an exception.
			_SliderZombieCount.value = 1.0f * count / total;
		}
		
		public void ShowZombieCounter(bool show)
		{
			_ZombieCounter.SetActive(show);
		}
	}
}
