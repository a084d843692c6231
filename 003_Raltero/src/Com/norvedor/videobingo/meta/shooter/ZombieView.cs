/*
 * Base view for one zombie. It holds the spawn id, facing, path end markers and skeleton
 * animation, and draws a health meter with one sprite per health point. InitView creates the two
 * signals the mediator listens to. InitZombie records the mesh's sorting layer and order, then
 * raises initZombieSignal. The meter is built on the first UpdateHealth call and afterwards only
 * switches units to empty. PlayDead empties the meter, waits 0.4 seconds, destroys the meter
 * objects and raises playDeadAnimCompleteSignal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norvedor.videobingo.zenject;
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieView : VBView
	{
		public int _naturalDirection = - 1;
		public Transform _MeterMarker;
		public GameObject _MeterUnitObj;
		public Sprite _BitFull;
		public Sprite _BitEmpty;

		public Transform _LeftEndMarker {get;set;}
		public Transform _RightEndMarker {get;set;}

		public int fullHealth{ get; set; }
		public int currentDirection{get;set;}

		public SkeletonAnimation zombieAnim;
		List<SpriteRenderer> meterUnits = new List<SpriteRenderer>();
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.shooter.ZombieView";
		/// <summary>
		/// The instance id suffix makes the name unique, so Cleanup stops only this view's
		/// coroutines.
		/// </summary>
		private string CoroutinesManagerName { get { return COROUTINES_MANAGER_NAME + GetInstanceID(); } }

		private string sortingLayer = "Default";
		private int sortingOrder = 1;

		public SpawnId _Id { get; set; }

		internal Signal initZombieSignal;
		internal Signal playDeadAnimCompleteSignal;

		public override void Cleanup()
		{
			try
			{
				CoroutineManager.RemoveManager(CoroutinesManagerName);
				_BitFull = null;
				_BitEmpty = null;
				zombieAnim = null;
				meterUnits.Clear();
				meterUnits = null;
				base.Cleanup();
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieView]: Cleanup: Error",e));
			}
		}

		public override bool InitView()
		{
			base.InitView();
			initZombieSignal = new Signal();
			playDeadAnimCompleteSignal = new Signal();
			return true;
		}

		public override void PauseView()
		{
			base.PauseView();
		}

		public override void ResumeView()
		{
			base.ResumeView();
		}

		public virtual ZombieType Type() 
		{ 
			return ZombieType.NONE;
		}

		public virtual MovementType Movement() 
		{ 
			return MovementType.NONE;
		}

		public virtual void InitZombie()
		{
			MeshRenderer Mesh = zombieAnim.GetComponent<MeshRenderer>();
			// Captured before the meter is built so that meter units draw on the zombie mesh's
			// layer; until then the defaults "Default" and 1 apply.
			sortingLayer = Mesh.sortingLayerName;
			sortingOrder = Mesh.sortingOrder;
			initZombieSignal.Dispatch ();
		}

		public virtual void UpdateHealth(int health, int fullHealth)
		{
			// The meter is built only while empty. Reset clears it, so a reused view rebuilds the
			// meter for its new full health.
			if(meterUnits.Count == 0)
			{
				InitHealthMeter(fullHealth);
			}
			UpdateUnitMeter(health);
		}

		void InitHealthMeter(int fullHealth)
		{
			meterUnits.Clear();
			for(int i = 0; i < fullHealth; i++)
			{
				GameObject obj = GameObject.Instantiate(_MeterUnitObj, Vector3.zero, Quaternion.Euler(Vector3.one));
				obj.transform.parent = _MeterMarker;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0f);
				SpriteRenderer mesh = obj.GetComponentInChildren<SpriteRenderer>(true);
				meterUnits.Add(mesh);
				mesh.sprite = _BitFull;
				mesh.transform.SetAsLastSibling();
			}

			// Set the sorting layer and sorting order after instantiation.
			SpriteRenderer[] allMeterObjects = _MeterMarker.gameObject.GetComponentsInChildren<SpriteRenderer>();
			// Covers every SpriteRenderer under the marker, including any that were there before
			// these units were added.
			foreach( SpriteRenderer renderer in allMeterObjects )
			{
				renderer.sortingLayerName = sortingLayer;
				renderer.sortingOrder = sortingOrder;
			}
		}

		void UpdateUnitMeter(int health)
		{
			// Units from index health upward turn empty, e.g. 5 units at health 3 empties units 3
			// and 4. Health above the unit count changes nothing, and emptied units are never
			// refilled.
			if(meterUnits.Count >= health)
			{
				for(int i = health; i < meterUnits.Count; i++)
				{
					meterUnits[i].sprite = _BitEmpty;
				}
			}
		}

		public virtual void PlayDead()
		{
			CoroutineManager.StartCoroutine(CoroutinesManagerName, UpdateHealthAnim());
		}

		IEnumerator UpdateHealthAnim()
		{
			UpdateHealth(0, fullHealth);
			yield return new WaitForSeconds(0.4f);
			Reset();
			playDeadAnimCompleteSignal.Dispatch();
		}

		public virtual void Reset()
		{
			// Destroy takes effect after the current frame's update, so childCount stays stable
			// while this loop runs.
			for(int i = 0; i < _MeterMarker.childCount; i++)
			{
				GameObject.Destroy(_MeterMarker.GetChild(i).gameObject);
			}
			meterUnits.Clear();
		}
	}
}
