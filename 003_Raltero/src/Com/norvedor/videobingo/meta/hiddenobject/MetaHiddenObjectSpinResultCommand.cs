/*
 * Applies a meta spin result to the shared hidden-object model. After the base command runs, the
 * result is cast to the hidden-object type and stored. The current level is then taken from its
 * new session state, and any returned decorative options are merged in. Finally the node-status
 * and process-result signals fire. Any exception is logged as handled.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.signals;
using com.norvedor.videobingo.util;
using Newtonsoft.Json;
using System;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class MetaHiddenObjectSpinResultCommand : MetaGameSpinResultCommand
	{
		[Inject]
		public NodeStatus nodeStatus { get; set; }

		[Inject]
		public MetaHiddenObjectModel metaModel { get; set; }

		[Inject]
		public ProcessMetaSpinResult processResult{ get; set; }
		
		public override void Execute ()
		{
			base.Execute();

			try{
				MetaHiddenObjectSpinResultVO spinResultVO = resultVO as MetaHiddenObjectSpinResultVO;
				VBLog.LeaveBreadcrumb("[MetaHiddenObjectSpinResultCommand]: spinResultVO : " + JsonConvert.SerializeObject(resultVO));

				metaModel.resultVO = spinResultVO;
				metaModel.currentLevel = spinResultVO.GetCurrentLevel();

				// Saved options are merged only when the result carries save data; merging keeps
				// choices for levels the result does not mention.
				if(metaModel.resultVO.metaGameWins.saveData != null)
				{
					metaModel.UpdateDecorativeOptions(metaModel.resultVO.metaGameWins.saveData.options);
				}

				// The signals fire after the model is updated, so handlers see the new level and
				// options.
				nodeStatus.Dispatch (spinResultVO.metaGameWins.levelStatus, true);
				processResult.Dispatch();
				
				// Release is reached only when every step above succeeds; a caught exception skips
				// it.
				Release ();
			} catch (Exception ex){
				VBLog.LogHandledException (new LogException ("[MetaHiddenObjectSpinResultCommand]: DispatchResult: Error: ", ex));
			}
		}
	}
}
