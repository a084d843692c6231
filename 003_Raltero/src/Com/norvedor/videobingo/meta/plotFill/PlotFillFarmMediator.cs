/*
 * Drives one farm plot's animation and reward display for its PlotFillFarmView. OnInit gives the
 * view the shared asset manager and listens on FarmAnimSignal and PlotAwardSignal, which the view
 * uses to forward requests from the layout. A farm run is a chain of Spine clips: each clip's
 * completion callback moves the stored stage on and starts the next clip, until the basket stage
 * dispatches farmAnimCompleteSignal. The award step then either shows extra-crop text or flies the
 * crop to its bucket, and both routes end with updatePlotBucketInfoSignal.
 */
using com.norvedor.videobingo.constants;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillFarmMediator : VBSceneMediator
	{
		private PlotFillFarmView _view;

		[Inject]
		public PlotFillFarmView view
		{
			get
			{
				return _view;
			}
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		[Inject]
		public MetaPlotFillAssets assetManager { get; set; }
		[Inject]
		public UpdatePlotBucketInfoSignal updatePlotBucketInfoSignal { get; set; }
		[Inject]
		public FarmAnimCompleteSignal farmAnimCompleteSignal { get; set; }
		[Inject]
		public MetaPlotFillModel metaPlotFillModel { get; set; }

		//-----------------------------------------------------------------------------
		// Inject Functions
		//-----------------------------------------------------------------------------
		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			view.assetManager = assetManager;
			view.FarmAnimSignal.AddListener(StartFarmAnimSequence);
			view.PlotAwardSignal.AddListener(ShowPlotAward);
		}

		/// <summary>
		/// Only Harvest starts a chain here; any other value is stored but plays nothing. Harvest
		/// moves the harvest skeleton to its sowing position, plays Main1 once and registers
		/// OnAnimDoneCallback, which drives the remaining stages.
		/// </summary>
		public void StartFarmAnimSequence(PlotFillLayoutView.FarmAnimSequence farmAnimSequence)
		{
			view.farmAnimSequence = farmAnimSequence;
			switch (view.farmAnimSequence)
			{
				case PlotFillLayoutView.FarmAnimSequence.Harvest:
					view.harvestAnim.transform.localPosition = new Vector3(2.0f, 5.0f, 0.0f);
					PlayAnim(view.harvestAnim, "Main1", false, OnAnimDoneCallback);
					CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Seed_Sown", false);
					break;
			}
		}

		/// <summary>
		/// Makes skeltonAnim the view's current skeleton so OnAnimDoneCallback can find the track
		/// entry to unsubscribe from. ClearTracks drops whatever was playing, and with loop false
		/// the Complete event on the new track-0 entry fires once, when the clip ends.
		/// </summary>
		private void PlayAnim(SkeletonAnimation skeltonAnim, string animName, bool loop, Spine.AnimationState.CompleteDelegate callback = null)
		{
			view.skeletonAnimation = skeltonAnim;
			view.skeletonAnimation.state.ClearTracks();
			view.skeletonAnimation.state.SetAnimation(0, animName, loop);
			if (callback != null)
			{
				view.skeletonAnimation.state.GetCurrent(0).Complete += callback;
			}
		}

		private void OnAnimDoneCallback(Spine.AnimationState state, int trackIndex, int loopCount)
		{
			// This must come first, because the PlayAnim calls below replace
			// view.skeletonAnimation and the old entry could no longer be reached.
			view.skeletonAnimation.state.GetCurrent(0).Complete -= OnAnimDoneCallback;

			// Each case sets the next stage before starting the next clip, so the next completion
			// lands in the following case: Harvest, then Watering, then CropGrow, then BasketFull.
			switch (view.farmAnimSequence)
			{
				case PlotFillLayoutView.FarmAnimSequence.Harvest:
					PlayAnim(view.harvestAnim, "Idle1", false, null);
					view.ShowSeed(true);
					view.farmAnimSequence = PlotFillLayoutView.FarmAnimSequence.Watering;
					PlayAnim(view.wateringAnim, "Main1", false, OnAnimDoneCallback);
					CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_AddWater_Animation", false);
					break;
				case PlotFillLayoutView.FarmAnimSequence.Watering:
					PlayAnim(view.wateringAnim, "Idle1", false, null);
					view.ShowSeed(false);
					view.farmAnimSequence = PlotFillLayoutView.FarmAnimSequence.CropGrow;
					PlayAnim(view.cropGrowAnim, GetCropGrowAnim(), false, OnAnimDoneCallback);
					CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_CropGrow_Animation", false);
					break;
				case PlotFillLayoutView.FarmAnimSequence.CropGrow:
					// The harvest skeleton is moved to a second position, and its Main1 is
					// replayed for the basket stage.
					view.harvestAnim.transform.localPosition = new Vector3(2.0f, 18.0f, -46.0f);
					view.farmAnimSequence = PlotFillLayoutView.FarmAnimSequence.BasketFull;
					PlayAnim(view.harvestAnim, "Main1", false, OnAnimDoneCallback);
					CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_CropAddBasket", false);
					break;
				case PlotFillLayoutView.FarmAnimSequence.BasketFull:
					PlayAnim(view.cropGrowAnim, "Idle1", false, null);
					PlayAnim(view.harvestAnim, "Idle1", false, null);
					view.ShowBasketImage(true);
					view.ShowGlowImage(true);
					// Reports this plot as done; the layout mediator counts these reports across
					// plots.
					farmAnimCompleteSignal.Dispatch();
					break;
			}
		}

		/// <summary>
		/// Maps the plot's item type to the name of the crop-grow clip; every type not listed plays
		/// Carrot.
		/// </summary>
		private string GetCropGrowAnim()
		{
			switch (view.ItemType)
			{
				case E_META_ITEM_TYPE.ITEM1:
					return "Corn";
				case E_META_ITEM_TYPE.ITEM2:
					return "Pumpkin";
				case E_META_ITEM_TYPE.ITEM3:
					return "Eggplant";
				case E_META_ITEM_TYPE.ITEM4:
					return "Tomato";
				default:
					return "Carrot";
			}
		}

		/// <summary>
		/// Reached through PlotAwardSignal. A full bucket gets the extra-crop text; otherwise the
		/// crop flies to its bucket. Both routes dispatch updatePlotBucketInfoSignal with the
		/// plot's item type.
		/// </summary>
		public void ShowPlotAward()
		{
			if (HasExtraItemReward())
			{
				ShowExtraCropReward(OnExtraItemRewardAnimComplete);
			}
			else
			{
				ShowObjectFlyAnimation();
			}
		}

		private void ShowExtraCropReward(CoinAnimCallback callback = null)
		{
			view.ShowBasketImage(false);
			view.ShowGlowImage(false);
			GameObject awardPrefab = assetManager.References.GetPrefabByName("PfExtraAward");
			view.ShowAwardText(awardPrefab, string.Format("{0} for Extra Crop", metaPlotFillModel.currentExtraItemReward), callback);
			CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_Basket_Coin_Reward", false);
		}

		private void ShowObjectFlyAnimation()
		{
			view.ShowGlowImage(false);
			view.basketCrop.enabled = false;
			// The basket image stays disabled during the flight and is re-enabled in
			// OnObjectFlyAnimComplte; the target is the bucket object for this plot's item type.
			view.ShowObjectFlyAnimation(assetManager.References.GetPrefabByName("PfItemAward"), MetaPlotFillObjectRefs.Instance.GetBucketObjectForType(view.ItemType).transform, OnObjectFlyAnimComplte);
		}

		private void OnObjectFlyAnimComplte()
		{
			CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("SFX_CropBasket_Add", false);
			view.ShowBasketImage(false);
			view.basketCrop.enabled = true;
			updatePlotBucketInfoSignal.Dispatch(view.ItemType);
		}

		private void OnExtraItemRewardAnimComplete()
		{
			updatePlotBucketInfoSignal.Dispatch(view.ItemType);
		}

		/// <summary>
		/// True once the bucket's count has reached its requirement: count 10 with required 10
		/// gives true, and count 9 gives false.
		/// </summary>
		private bool HasExtraItemReward()
		{
			if (metaPlotFillModel.GetBucketDataForItem(view.ItemType).count >= metaPlotFillModel.GetBucketDataForItem(view.ItemType).required)
			{
				return true;
			}

			return false;
		}

		//-----------------------------------------------------------------------------
		// Cleanup
		//-----------------------------------------------------------------------------

		public override void Cleanup()
		{
			try
			{
				view.FarmAnimSignal.RemoveListener(StartFarmAnimSequence);
				view.PlotAwardSignal.RemoveListener(ShowPlotAward);
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[PlotFillFarmMediator]: Cleanup: Error : ", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
