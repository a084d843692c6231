/*
 * Chooses which milestone popup to show for the model's current level, and does nothing when that
 * level is not a milestone. The last milestone index plays the fanfare, dispatches the completion
 * popup with -1 and sends a completion analytics event, but only when this run is not for intro
 * popups. Any other index dispatches its own popup when that milestone's intro flag matches
 * isIntroPopup; index 0 also adds the fanfare and a metagame analytics event.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class CheckMileStoneCompleteCommand : VBCommand
	{
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[InjectAttribute]
		public IMetaGameModel metaGameModel { get; set; }

		[InjectAttribute]
		public ShowCompletionPopup showCompletionPopupSignal { get; set; }

		[InjectAttribute]
		public VbSendAnalytics vbAnalytics { get; set; }

		[InjectAttribute]
		public bool isIntroPopup { get; set; }
		public override void Execute()
		{
			base.Execute();
			if (metaGameModel.isAMileStone(metaGameModel.currentLevel))
			{
				var index = metaGameModel.GetMilestoneIndex(metaGameModel.currentLevel);
				if (index != -1)
				{
					// On the last index with isIntroPopup true, control falls to the else branch,
					// so that entry can still show if its own intro flag is true.
					if (index == metaGameModel.mileStones.Count - 1 && !isIntroPopup)
					{
						commonGameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare", false);
						showCompletionPopupSignal.Dispatch(-1);
						VbAnalyticsVO analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.PanelTlcCompletion);
						vbAnalytics.Dispatch(analyticsVO);
					}
					else
					{
						if (isIntroPopup == metaGameModel.mileStones[index].isIntroPopup)
						{
							showCompletionPopupSignal.Dispatch(index);
							if (index == 0)
							{
								commonGameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare", false);
								VbAnalyticsVO analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.Metagame);
								vbAnalytics.Dispatch(analyticsVO);
							}
						}
					}
				}
				else
				{
					// The model reports a milestone but no index for it, so this is logged as a
					// handled exception and no popup is shown.
					VBLog.LogHandledException(new System.Exception("MileStone Id :  -1"));
				}
			}
		}
	}
}
