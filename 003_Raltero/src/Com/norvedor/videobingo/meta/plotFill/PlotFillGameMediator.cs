/*
 * Runs the plot-fill game's flow around each spin result. ProcessSpinResult either ends the whole
 * metagame, loads a new level behind a loading screen, or continues the current level; coroutines
 * and LeanTween delays then lead to ContinueGamePlay, which marks level completion and dispatches
 * onUpdateLevelSignal. When the tap phase reports done, a completed level opens the reward dialog,
 * and the loading screen returns after it closes. loadNewLevel carries the chosen path between
 * these steps, and the back and help buttons are locked while levels load.
 */
using System.Collections;
using com.norvedor.videobingo.constants;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.plotFill
{
	public class PlotFillGameMediator : VBSceneMediator
	{
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.plotFill.PlotFillGameMediator";
		/// <summary>
		/// Starts at -1, so the first spin result at any level other than -1 is treated as a new
		/// level.
		/// </summary>
		private int currentLevelID = -1;
		private bool loadNewLevel = false;

		private PlotFillGameView _view;

		[Inject]
		public PlotFillGameView view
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
		public MetaPlotFillModel plotFillModel { get; set; }
		[Inject]
		public PlayerModel playerModel { get; set; }

		[Inject]
		public EnableUIInteraction enableUIInteraction { get; set; }
		[Inject]
		public ProcessPlotFillSpinResult processResult { get; set; }
		[Inject]
		public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject]
		public OnUpdateLevelSignal onUpdateLevelSignal { get; set; }
		[Inject]
		public OnTapCompleteSignal onTapCompleteSignal { get; set; }

		[Inject]
		public PlotFillLevelCompletionSignal plotFillLevelCompletionSignal { get; set; }
		[Inject]
		public ShowPlotFillFtue showPlotFillFtue { get; set; }
		[Inject]
		public PlotFillFtueClosed plotFillFtueClosed { get; set; }
		[Inject]
		public ShowDialogSignal showDialogSignal { get; set; }
		[Inject]
		public PlotFillRewardPanelClosed rewardPanelClosed { get; set; }

		[Inject]
		public ResetPlotFillLevelSignal resetPlotFillLevelSignal { get; set; }
		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }
		[Inject]
		public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

		[Inject]
		public MetaGameObjectRefs metaGameObjectRefs { get; set; }

		public override void OnInit()
		{
			base.OnInit();
			view.InitView();
			// Puts this view's asset list into assetManager.References, from which the farm views
			// and mediators read sprites and prefabs.
			assetManager.References = view.AssetList;
			assetManager.References.Init();
			processResult.AddListener(ProcessSpinResult);
			onTapCompleteSignal.AddListener(OnTapResultComplete);
			enableUIInteraction.AddListener(OnEnableUIInteraction);

			// First-time users cannot leave or open help until the level flow re-enables these
			// buttons.
			if (playerModel.IsUserNewToMetagame)
			{
				metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
			}
		}

		private void ProcessSpinResult()
		{
			if (!plotFillModel.isMetaGameComplete)
			{
				// Example: a stored -1 and a model level of 2 differ, so level 2 is loaded and
				// stored; a later result still at level 2 takes the continue path.
				if (currentLevelID != 0 && currentLevelID != plotFillModel.currentLevel)
				{
					currentLevelID = plotFillModel.currentLevel;
					loadNewLevel = true;
					CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, LoadPlotLevel());
				}
				else
				{
					loadNewLevel = false;
					CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessPlotFillMetagame());
				}
			}
			else
			{
				view.LevelLoadScreenObject.SetActive(false);
				CommonReferenceCache.instance.gameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare", false);
				onTLCCompleteSignal.Dispatch();
				MetaPlotFillObjectRefs.Instance.GetTLCCompletePanel().SetActive(true);
				metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
			}
		}

		/// <summary>
		/// Shows the loading screen and locks the buttons, waits delayInSec, then passes on to
		/// ProcessPlotFillMetagame with loadNewLevel already true.
		/// </summary>
		IEnumerator LoadPlotLevel(float delayInSec = 0)
		{
			view.LevelLoadScreenObject.SetActive(true);
			metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
			metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
			yield return new WaitForSeconds(delayInSec);
			CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ProcessPlotFillMetagame());
		}
		/// <summary>
		/// For a new level, the loading screen is hidden and the level is reset and loaded by
		/// signal. After half a second, first-time users get the popup chain instead of the tap
		/// result.
		/// </summary>
		IEnumerator ProcessPlotFillMetagame()
		{
			if (loadNewLevel)
			{
				view.LevelLoadScreenObject.SetActive(false);
				resetPlotFillLevelSignal.Dispatch();
				onLoadNewLevelSignal.Dispatch();
				yield return new WaitForSeconds(0.5f);
				if (playerModel.IsUserNewToMetagame)
				{
					ShowPlotLevelFTUEPopup();
				}
				else
				{
					ProcessTapResult(0f);
				}
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
				ProcessTapResult(0f);
			}
		}

		private void ShowPlotLevelFTUEPopup()
		{
			plotFillFtueClosed.AddListener(OnPlotLevelFTUEPopupClosed);
			// Pre-increment: starting from 0, the chain requests ids 1, 2 and 3, and the popup
			// view with that id shows itself.
			showPlotFillFtue.Dispatch(++plotFillModel.ftueId);
		}
		/// <summary>
		/// One-shot listener, added again by each ShowPlotLevelFTUEPopup. Once ftueId reaches 3,
		/// the chain ends and the tap result follows after 0.5 s.
		/// </summary>
		private void OnPlotLevelFTUEPopupClosed()
		{
			plotFillFtueClosed.RemoveListener(OnPlotLevelFTUEPopupClosed);
			if (plotFillModel.ftueId < 3)
			{
				ShowPlotLevelFTUEPopup();
			}
			else
			{
				ProcessTapResult(0.5f);
			}
		}

		/// <summary>
		/// LeanTween defers ContinueGamePlay by delay seconds; the callers here pass 0 or 0.5.
		/// </summary>
		private void ProcessTapResult(float delay = 0.5f)
		{
			LeanTween.delayedCall(delay, () =>
			{
				ContinueGamePlay();
			});
		}

		private void ContinueGamePlay()
		{
			if (loadNewLevel)
			{
				metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
			}
			// A LEVEL_COMPLETE token award in the result marks the level complete, and
			// OnTapResultComplete reads this later.
			plotFillModel.isLevelComplete = plotFillModel.HasTokenAwardOfType(E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE);
			onUpdateLevelSignal.Dispatch();
		}

		/// <summary>
		/// A complete level waits 1 s before the reward panel opens. Otherwise any nonzero award
		/// balance is pushed and the buttons are unlocked.
		/// </summary>
		private void OnTapResultComplete()
		{
			if (plotFillModel.isLevelComplete)
			{
				LeanTween.delayedCall(1f, () =>
				{
					HandleLevelRewardPanel();
				});
			}
			else
			{
				if (plotFillModel.awardTokenBalance != 0)
				{
					setTokenBalanceSignal.Dispatch(plotFillModel.awardTokenBalance, false);
				}
				metaGameObjectRefs.GetBackToBingoBtn().interactable = true;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
			}
		}

		private void HandleLevelRewardPanel()
		{
			MetaPlotFillRewardVO rewardVO = new MetaPlotFillRewardVO(plotFillModel.resultVO.GetCurrentLevel(), plotFillModel.AwardPayouts[E_META_TOKEN_AWARD_TYPE.LEVEL_COMPLETE]);
			showDialogSignal.Dispatch(rewardVO, view.RewardDialog);
			// Listens only while the panel is open; OnLevelRewardPanelClosed removes the listener.
			rewardPanelClosed.AddListener(OnLevelRewardPanelClosed);

			if (plotFillModel.awardTokenBalance != 0)
			{
				setTokenBalanceSignal.Dispatch(plotFillModel.awardTokenBalance, false);
			}
		}

		private void OnLevelRewardPanelClosed()
		{
			rewardPanelClosed.RemoveListener(OnLevelRewardPanelClosed);
			plotFillLevelCompletionSignal.Dispatch(false);
			LeanTween.delayedCall(0.5f, () =>
			{
				view.LevelLoadScreenObject.SetActive(true);
			});
		}

		public void OnEnableUIInteraction(bool enable)
		{
			if (enable)
			{
				metaGameObjectRefs.GetBackToBingoBtn().interactable = false;
				metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
			}
		}

		//-----------------------------------------------------------------------------
		//Cleanup and Destory
		//-----------------------------------------------------------------------------

		public override void Cleanup()
		{
			try
			{
				CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
				processResult.RemoveListener(ProcessSpinResult);
				onTapCompleteSignal.RemoveListener(OnTapResultComplete);
				enableUIInteraction.RemoveListener(OnEnableUIInteraction);

				// Also removes the one-shot listeners in case the reward panel or a popup is still
				// open.
				rewardPanelClosed.RemoveListener(OnLevelRewardPanelClosed);
				plotFillFtueClosed.RemoveListener(OnPlotLevelFTUEPopupClosed);
			}
			catch (System.Exception e)
			{
				VBLog.LogHandledException(new LogException("[PlotFillGameMediator]: Cleanup: Error : ", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
