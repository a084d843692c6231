/*
 * Plays the big-win celebration, driven by events from the big-win presentation model. On an
 * animation request it fades in a new dark overlay, instantiates the normal or bonus prefab, finds
 * the count-up text and the animator, and starts tier 0. After that, count-up values, tier
 * changes, count-up completion and skips from the model become text updates and animator
 * parameters. A full-screen touch recognizer has its tap handler attached only while the model
 * enables skip detection, and a tap turns into a model skip. When a state carrying
 * WinCompletedMechanimEvent exits, the view tears down the instance, fades out the overlay and
 * reports a normal or a skipped completion.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.Audio;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Raltero.Slots.WinPresentation.Features.BigWin.Data;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	public class BigWinView : MonoBehaviour
	{
		[SerializeField] private float fadeInTime = 1f;
		[SerializeField] private float fadeOutTime = 1f;
		/// <summary>
		/// These animator parameter names must match the triggers and the integer parameter in the
		/// prefab's animator controller.
		/// </summary>
		[SerializeField] private string triggerTierChangeParameter = "TriggerTierChange";
		[SerializeField] private string triggerTierEndingParameter = "TriggerTierEnding";
		[SerializeField] private string triggerSkipParameter = "TriggerQuickEnding";
		[SerializeField] private string tierIndexParameter = "TierIndex";
		[SerializeField] private GameObject bigWinPrefab;
		[SerializeField] private GameObject bonusBigWinPrefab;
		/// <summary>
		/// Transform.Find with a plain name looks only at direct children of the prefab root. The
		/// child must exist, and it may carry a TextMesh, a TextMeshPro or both.
		/// </summary>
		[SerializeField] private string textMeshGameObjectName = "TXT_Amount";
		[SerializeField]
		private bool forceSkipMode;

		private IBigWinPresentationModel presentationModel;

		private IFreeSpinsModel freeSpinsModel;


		private GameObject bigWinInstance;
		private TextMesh countUpTextMesh;
		private TextMeshPro countUpTextMeshPro;
		private IInstantiator instantiator;
		private Animator animator;

		private TKAnyTouchRecognizer recognizer;
		private IFactory<SolidDarkOverlayView> darkOverlayFactory;
		private SolidDarkOverlayView darkOverlay;
		/// <summary>
		/// Set by OnSkip and reset on every animation request; it decides which completion
		/// notification OnAnimationCompleted sends.
		/// </summary>
		private bool skipped;

		/// <summary>
		/// The recognizer is registered here with no tap handler, so taps do nothing until the
		/// model raises EnableSkipRequested.
		/// </summary>
		[Inject]
		public void Init(IBigWinPresentationModel bigWinPresentationModel, IFreeSpinsModel freeSpinsModel, IInstantiator instantiator, IFactory<SolidDarkOverlayView> darkOverlayFactory)
		{
			this.instantiator = instantiator;
			this.darkOverlayFactory = darkOverlayFactory;
			this.presentationModel = bigWinPresentationModel;
			this.freeSpinsModel = freeSpinsModel;
			InitPresentationModelEventHandlers();
			InitScreenTouchRecognizer();
			this.presentationModel.SetSkipMode(forceSkipMode);
		}

		/// <summary>
		/// Removes the tap handler and the TouchKit registration as well as the model handlers, so
		/// a destroyed view gets no further gestures or events.
		/// </summary>
		private void OnDestroy()
		{
            if (recognizer != null)
			{
				recognizer.onEnteredEvent -= OnTouchScreen;
				TouchKit.removeGestureRecognizer(recognizer);
			}
			RemovePresentationModelEventHandlers();
		}

		private void InitScreenTouchRecognizer()
		{
			// The rectangle uses the screen size at injection time.
			recognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, Screen.width, Screen.height));
			TouchKit.addGestureRecognizer(recognizer);
		}

		private void InitPresentationModelEventHandlers()
		{
			if (presentationModel != null)
			{
				presentationModel.AnimationRequested += OnAnimationRequested;
				presentationModel.CountUpCompleted += OnBigWinCountUpCompleted;
				presentationModel.ValueUpdated += OnCountUpValueUpdated;
				presentationModel.TierChanged += OnTierChanged;
				presentationModel.OnSkip += OnSkip;
				presentationModel.DisableSkipRequested += StopSkipDetection;
				presentationModel.EnableSkipRequested += StartSkipDetection;
			}
		}

		private void RemovePresentationModelEventHandlers()
		{
			if (presentationModel != null)
			{
				presentationModel.AnimationRequested -= OnAnimationRequested;
				presentationModel.CountUpCompleted -= OnBigWinCountUpCompleted;
				presentationModel.ValueUpdated -= OnCountUpValueUpdated;
				presentationModel.TierChanged -= OnTierChanged;
				presentationModel.OnSkip -= OnSkip;
				presentationModel.DisableSkipRequested -= StopSkipDetection;
				presentationModel.EnableSkipRequested -= StartSkipDetection;
			}
		}

		/// <summary>
		/// The text is only assigned when the formatted string differs, so repeated values with the
		/// same formatting leave the text components untouched. Both mesh types are updated when
		/// present.
		/// </summary>
		private void OnCountUpValueUpdated(long value)
		{	
			string text = FormattingTools.FormatCoins(value, CoinFormat.PlainOver10K);
			if (countUpTextMesh != null && countUpTextMesh.text != text)
			{
				countUpTextMesh.text = text;
			}

			if (countUpTextMeshPro != null && countUpTextMeshPro.text != text)
			{
				countUpTextMeshPro.text = text;
			}
		}

		/// <summary>
		/// Resets skipped first so an earlier skip cannot route this presentation's completion to
		/// NotifySkipAnimationCompleted. A new overlay is created for every request.
		/// </summary>
		private void OnAnimationRequested()
		{
			skipped = false;
			darkOverlay = darkOverlayFactory.Create();
			darkOverlay.FadeIn(fadeInTime);
			InstantiateBigWinPrefab();
			TriggerTierChange(0);
		}

		private void InstantiateBigWinPrefab()
		{
            // The bonus prefab is used during free spins or while exiting them, and only when it
            // is assigned; otherwise the normal prefab is used.
            if ((freeSpinsModel.IsInFreespins || freeSpinsModel.IsExitingFreeSpins) && bonusBigWinPrefab != null)
            {
                bigWinInstance = instantiator.InstantiatePrefab(bonusBigWinPrefab);
            }
            else
            {
                bigWinInstance = instantiator.InstantiatePrefab(bigWinPrefab);
            }

			// Setting transform.parent keeps the world position, so the local position is zeroed
			// afterwards to place the instance at this view's origin.
			bigWinInstance.transform.parent = transform;
            bigWinInstance.transform.localPosition = Vector3.zero;
            Transform transformMesh = bigWinInstance.transform.Find(textMeshGameObjectName);
            countUpTextMesh = transformMesh.gameObject.GetComponent<TextMesh>();
            countUpTextMeshPro = transformMesh.gameObject.GetComponent<TextMeshPro>();
			animator = bigWinInstance.GetComponent<Animator>();
			InitAnimatorBehaviours();
		}

		/// <summary>
		/// Every WinCompletedMechanimEvent in the controller calls OnAnimationCompleted when its
		/// state exits.
		/// </summary>
		private void InitAnimatorBehaviours()
		{
			WinCompletedMechanimEvent[] behaviours = animator.GetBehaviours<WinCompletedMechanimEvent>();
			foreach (WinCompletedMechanimEvent behaviour in behaviours)
			{
				behaviour.OnStateExited += OnAnimationCompleted;
			}
		}

		private void OnBigWinCountUpCompleted()
		{
			TriggerTierEnding();
		}

		/// <summary>
		/// Fires the quick-ending trigger and marks the presentation as skipped for the completion
		/// notification.
		/// </summary>
		private void OnSkip()
		{
			skipped = true;
			animator.SetTrigger(triggerSkipParameter);
		}

		/// <summary>
		/// Destroys the instance and both text components and removes the tap handler, then
		/// notifies the model. The overlay is faded out rather than destroyed here.
		/// </summary>
		public void OnAnimationCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			darkOverlay.FadeOut(fadeOutTime);
			Destroy(bigWinInstance);
			Destroy(countUpTextMesh);
			Destroy(countUpTextMeshPro);
			StopSkipDetection();
			if (skipped)
			{
				presentationModel.NotifySkipAnimationCompleted();
			}
			else
			{
				presentationModel.NotifyAnimationCompleted();
			}
		}

		public void OnTierChanged(int tierIndex)
		{
			TriggerTierChange(tierIndex);
		}

		/// <summary>
		/// The tier index is set before the trigger within the same call, so the transition fired
		/// by the trigger reads the new index.
		/// </summary>
		private void TriggerTierChange(int tierIndex)
		{
			animator.SetInteger(tierIndexParameter, tierIndex);
			animator.SetTrigger(triggerTierChangeParameter);
		}

		private void TriggerTierEnding()
		{
			animator.SetTrigger(triggerTierEndingParameter);
		}

		/// <summary>
		/// Detaches itself before calling Skip, so further taps in the same presentation do not
		/// skip again.
		/// </summary>
		public void OnTouchScreen(TKAnyTouchRecognizer obj)
		{
			StopSkipDetection();
			presentationModel.Skip();
		}

		/// <summary>
		/// Each call adds one more subscription, and each StopSkipDetection call removes one.
		/// </summary>
		public void StartSkipDetection()
		{
			recognizer.onEnteredEvent += OnTouchScreen;
		}

		public void StopSkipDetection()
		{
			recognizer.onEnteredEvent -= OnTouchScreen;
		}
	}
}
