/*
 * Sends a node-completion request for the hidden-object game and handles the reply. Execute builds
 * a fresh request root and fills its spin params with the current node id, decorative options and
 * revealed objects. In mock mode it completes at once with a null result; otherwise it sends the
 * request and waits for OnCallbackPvt. The callback records an analytics event with the current
 * level and hints used. It then passes the result, and whether the result was missing, to the base
 * OnCallback.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.rest.mock;
using com.norvedor.videobingo.signals;
using com.norvedor.videobingo.util;
using Newtonsoft.Json;
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OnMetaHiddenObjectNodeCompletionCommand : OnMetaProgressNodeComplete
	{
		[Inject]
		public INodeProgressionModel progressionModel { get; set; }

		[Inject]
		public VbSendAnalytics vbSendAnalytics { get; set;}

		/// <summary>
		/// Set in Execute and read in OnCallbackPvt, so the callback relies on Execute having run
		/// first.
		/// </summary>
		MetaHiddenObjectModel hiddenObjectModel;

		public override void Execute ()
		{
			base.Execute ();
			MetaHiddenObjectMiniGameRoot gameRoot = new MetaHiddenObjectMiniGameRoot ();
			gameRoot.rootObject = new MetaHiddenObjectSessionState ();
			hiddenObjectModel = metaGameModel as MetaHiddenObjectModel;
			MetaHiddenObjectMiniGameSpinParams metaParams = gameRoot.rootObject.GetMiniGameSpinParams<MetaHiddenObjectMiniGameSpinParams> () as MetaHiddenObjectMiniGameSpinParams;
			
			// If the new session state starts without save data, an empty one is created before
			// its fields are written.
			if (metaParams.saveData == null) {
				metaParams.saveData = new MetaHiddenObjectSaveData ();
			}
			
			metaParams.saveData.levelId = progressionModel.CurrentNode;
			// The request holds the model's own dictionary and list instances, not copies.
			metaParams.saveData.options = hiddenObjectModel.selectedDecorativeOptions;
			metaParams.revealedObjectIds = hiddenObjectModel.revealedObjects;
		
            // In mock mode no request is sent; the base OnCallback gets a null result with both
            // flags true.
            if (MockData.IsActive()) {
                OnCallback(null, true, true);
            }
            else {
                ProcessNodeComplete<MetaHiddenObjectMiniGameRoot, MetaHiddenObjectSpinResultVO, MetaHiddenObjectMiniGameSpinParams>(gameRoot, OnCallbackPvt, true);
            }
            
            // The request is logged after it is sent, and also in mock mode.
            VBLog.LeaveBreadcrumb("[OnMetaHiddenObjectNodeCompletionCommand]: Request : " + JsonConvert.SerializeObject(gameRoot));
		}
		

		private void OnCallbackPvt(MetaHiddenObjectSpinResultVO result)
		{
			try{
				VBLog.LeaveBreadcrumb("[OnMetaHiddenObjectNodeCompletionCommand]: Response : " + JsonConvert.SerializeObject(result));
				VbAnalyticsVO analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.Metagame);
				// Convert.ToUInt16 throws OverflowException for values below 0 or above 65535; the
				// catch below then logs the error, and the base OnCallback is not reached.
				analyticsVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.Metagame,
						Convert.ToUInt16(hiddenObjectModel.currentLevel),
						Convert.ToUInt16(hiddenObjectModel.hintsUsedInCurrentLevel));
				vbSendAnalytics.Dispatch(analyticsVO);

				// A null reply is forwarded as null with the second argument set to true.
				IMetaSpinResultVO spinResult = result == null ? null : result as IMetaSpinResultVO;
				OnCallback (spinResult, result == null, true);
			}
			catch (Exception ex){
				VBLog.LogHandledException (new LogException ("[OnMetaHiddenObjectNodeCompletionCommand]: OnCallbackPvt: Error ", ex));
			}
		}
	}
}
