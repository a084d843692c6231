/*
 * Saves metagame progress to the server: it builds a collection request and, while the metagame is
 * unfinished, marks the node as not complete and, if the current puzzle's panel is open, copies
 * its piece order into the request's tile positions before sending.
 */
using Newtonsoft.Json;
using UnityEngine;
namespace com.norvedor.videobingo.meta.collection1
{
	public class SaveMetagameDataCommand : MetaGameSaveProgressCommand
	{
		private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.collection1.SaveMetagameDataCommand";
		
		public override void Execute()
		{
			base.Execute();
			var request = new VBCollectionMiniGameRoot();

			var state = new VBCollectionSessionState();

			request.rootObject = state;

			MetagameCollection1Model model = metagameModel as MetagameCollection1Model;
			if (!model.isMetaGameComplete)
			{
				var localParams = request.GetMesmoSessionState().GetMiniGameSpinParams<VBCollectionMiniGameSpinParams>() as VBCollectionMiniGameSpinParams;

				localParams.currentNodeComplete = false;

				// Only the open current puzzle supplies tilePositions; clearing first keeps stale
				// entries out, so order [1,0,2] leaves exactly 1,0,2.
				if (model.openPuzzleId == model.currentPuzzleId)
				{
					//need to fill tilepositions from client
					var placement= model.puzzleSetData.puzzlesData [model.currentPuzzleId].order;
					
					localParams.tilePositions.Clear ();
					foreach (var temp in placement) {
						localParams.tilePositions.Add(temp);
					}
				}
			}

			SendSaveData<VBCollectionMiniGameRoot, MetagameCollection1SpinResultVO, VBCollectionMiniGameSpinParams>(request, OnSaveCallback);
			VBLog.LeaveBreadcrumb("[SaveMetagameDataCommand]: " + JsonConvert.SerializeObject(request));
		}
		
		/// <summary>
		/// A null result is passed on as failure.
		/// </summary>
		protected void OnSaveCallback(MetagameCollection1SpinResultVO result)
		{
			IMetaSpinResultVO baseResult = result;

			OnCallback(baseResult, (result == null));
		}
	}
}
