/*
 * Saves hidden-object progress to the server. Execute builds a new request root. Unless the meta
 * game is complete, it fills the spin params from the shared model: revealed ids, one state entry
 * per on-screen object, decorative options, current level and hint cooldown. It then either
 * completes at once with a null mock result or sends the request. OnSaveCallback hands the reply,
 * and whether it was missing, to the base OnCallback.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.rest.mock;
using com.norvedor.videobingo.util;
using com.norvedor.videobingo.view;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class SaveMetaHiddenObjectDataCommand : MetaGameSaveProgressCommand
    {
        public override void Execute()
        {
            base.Execute();
            MetaHiddenObjectMiniGameRoot gameRoot = new MetaHiddenObjectMiniGameRoot();
            gameRoot.rootObject = new MetaHiddenObjectSessionState();

            MetaHiddenObjectModel metaModel = metagameModel as MetaHiddenObjectModel;
            // When the meta game is complete, the request goes out with the freshly built session
            // state and none of the model's progress.
            if (!metaModel.isMetaGameComplete)
            {
                MetaHiddenObjectMiniGameSpinParams metaparams = gameRoot.GetMesmoSessionState().GetMiniGameSpinParams<MetaHiddenObjectMiniGameSpinParams>() as MetaHiddenObjectMiniGameSpinParams;
                metaparams.revealedObjectIds = metaModel.revealedObjects;

                // A missing save-data object is created before objectsState and the other fields
                // are written.
                if (metaparams.saveData == null)
                {
                    metaparams.saveData = new MetaHiddenObjectSaveData();
                }
                // Cleared so that the save lists only objects now in the level.
                metaparams.saveData.objectsState.Clear();
                
                // Each active object gets one entry: true when its id is absent from
                // revealedObjects, false when present. Example: with objects 3 and 5 and only 5
                // revealed, the entries are (3, true) and (5, false). An object without
                // HiddenObjectItemView makes GetComponent return null, and reading id then throws.
                foreach (var item in metaModel.activeObjectsInLevel)
                {
                    int objId = item.GetComponent<HiddenObjectItemView>().id;
                    if(metaModel.revealedObjects.Find(o => o.id == objId) == null){
                        metaparams.saveData.objectsState.Add(new ObjectState(objId, true));
                    }
                    else{
                        metaparams.saveData.objectsState.Add(new ObjectState(objId, false));
                    }
                }
                metaparams.saveData.options = metaModel.selectedDecorativeOptions;
                metaparams.saveData.levelId = metaModel.currentLevel;
                metaparams.saveData.currentCoolDownTime = metaModel.currentHintCooldownTime;
                metaparams.revealedObjectIds = metaModel.revealedObjects;
                // The save is flagged as not completing the current node.
                metaparams.currentNodeComplete = false;
            }
            
            // In mock mode no request is sent, and the base OnCallback gets a null result with the
            // failure flag set.
            if (MockData.IsActive()) {
                OnCallback(null, true);
            }
            else{
                SendSaveData<MetaHiddenObjectMiniGameRoot, MetaHiddenObjectSpinResultVO, MetaHiddenObjectMiniGameSpinParams>(gameRoot, OnSaveCallback);
            }
            VBLog.LeaveBreadcrumb("[SaveMetaHiddenObjectDataCommand] Request : " + JsonConvert.SerializeObject(gameRoot));
        }

        protected void OnSaveCallback(MetaHiddenObjectSpinResultVO result) 
        {
            // A null reply becomes a null result with the failure flag set to true.
            IMetaSpinResultVO spinResult = result == null ? null : result as IMetaSpinResultVO;
            OnCallback(spinResult, result==null);
		}
    }
}
