/*
 * Scene view for one farm plot. It holds the Spine skeletons and the seed, glow and basket images
 * that its mediator animates, and it turns requests from the layout into signals for that
 * mediator. InitItem records the plot's item type and sizes the basket sprite from the asset
 * manager, so the mediator must set assetManager first. ShowAwardText and ShowObjectFlyAnimation
 * pass their effects to CoinAnimator with UI sorting applied.
 */
using com.norvedor.videobingo.constants;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.plotFill
{

	public class PlotFillFarmView : VBSceneView
	{
		public int PlotID;
		public E_META_ITEM_TYPE ItemType { get; set; }
		public SkeletonAnimation harvestAnim;
		public SkeletonAnimation wateringAnim;
		public SkeletonAnimation cropGrowAnim;
		public GameObject seedsImage;
		public GameObject glowImage;
		public Image basketCrop;

		public MetaPlotFillAssets assetManager { get; set; }
		public Signal<PlotFillLayoutView.FarmAnimSequence> FarmAnimSignal = new Signal<PlotFillLayoutView.FarmAnimSequence>();
		public Signal PlotAwardSignal = new Signal();

		public PlotFillLayoutView.FarmAnimSequence farmAnimSequence { get; set; }
		public SkeletonAnimation skeletonAnimation { get; set; }

		public override bool InitView()
		{
			base.InitView();
			return true;
		}

		// Function Invoked when view is initialize with Item
		public void InitItem(E_META_ITEM_TYPE type)
		{
			ItemType = type;
			SetCropImage();
		}

		private void SetCropImage()
		{
			RectTransform rTransform = basketCrop.GetComponent<RectTransform>();
			basketCrop.sprite = assetManager.References.GetItemSpriteByType(ItemType, true);
			basketCrop.SetNativeSize();
			// The sprite is set to its native size and then shrunk by 2.5 on both axes, so 200x100
			// becomes 80x40.
			rTransform.sizeDelta = new Vector2(rTransform.sizeDelta.x / 2.5f, rTransform.sizeDelta.y / 2.5f);
		}


		/// <summary>
		/// Passes the request to the mediator's ShowPlotAward through PlotAwardSignal;
		/// StartFarmAnim does the same for animations.
		/// </summary>
		public void ShowPlotAward()
		{
			PlotAwardSignal.Dispatch();
		}

		public void StartFarmAnim(PlotFillLayoutView.FarmAnimSequence farmAnimSequence)
		{
			FarmAnimSignal.Dispatch(farmAnimSequence);
		}

		public void ShowSeed(bool bol)
		{
			seedsImage.SetActive(bol);
		}

		public void ShowBasketImage(bool bol)
		{
			basketCrop.gameObject.SetActive(bol);
		}

		public void ShowGlowImage(bool bol)
		{
			glowImage.SetActive(bol);
		}

		public void ShowAwardText(GameObject prefabObj, string text, CoinAnimCallback callback = null)
		{
			GameObject awardPrefab = CoinAnimator.ShowTextFloatEffect(prefabObj, this.transform, text, 2.0f, callback);
			// Sort order 5 puts the text above the flying object, which uses 4.
			awardPrefab.GetComponent<Canvas>().sortingLayerName = "UI";
			awardPrefab.GetComponent<Canvas>().sortingOrder = 5;
		}

		public void ShowObjectFlyAnimation(GameObject obj, Transform toPosition, CoinAnimCallback callback = null)
		{
			// Sorting is set on the object passed in before CoinAnimator receives it. The flight
			// starts at the basket image and shows its sprite.
			obj.GetComponent<Canvas>().sortingLayerName = "UI";
			obj.GetComponent<Canvas>().sortingOrder = 4;
			CoinAnimator.ObjectRunnerWithFlyAnim(obj, basketCrop.transform, toPosition, basketCrop.sprite, callback, 1.0f, .05f, 1);
		}

		public void ResetItem()
		{
		}

		//-----------------------------------------------------------------------------
		// Cleanup and Destroy
		//-----------------------------------------------------------------------------

		public override void Cleanup()
		{
			try
			{
				basketCrop = null;
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[PlotFillFarmView]: Cleanup: Error : ", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
