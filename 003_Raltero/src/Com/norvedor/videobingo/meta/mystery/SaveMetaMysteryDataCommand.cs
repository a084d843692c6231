/*
 * Saves in-progress mystery state to the server. Unless the metagame is complete, it fills the
 * spin params with the found items, the escaped character name, the current level, the intro and
 * outro flags, the hint and skip counts, and one state entry per active room item. When the
 * metagame is complete, the bare session state is sent. The response reaches the base OnCallback,
 * flagged as failed when it is null.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.mystery
{
    public class SaveMetaMysteryDataCommand : MetaGameSaveProgressCommand
    {
        public override void Execute()
        {
            base.Execute();
            
            MetaMysteryMiniGameRoot objToSerialize = new MetaMysteryMiniGameRoot();
            objToSerialize.rootObject = new MetaMysterySessionState();
            MetaMysteryModel mysteryModel = metagameModel as MetaMysteryModel;

            if(!mysteryModel.isMetaGameComplete)
            {
				MetaMysteryMiniGameSpinParams miniGameSpinParams = objToSerialize.GetMesmoSessionState().GetMiniGameSpinParams<MetaMysteryMiniGameSpinParams>() as MetaMysteryMiniGameSpinParams;
				// Both completion flags are false because this is a progress save, not a
				// completion.
				miniGameSpinParams.currentNodeComplete = false; // sending current complete as false to mean its linear complete 
				miniGameSpinParams.isSubLevelComplete = false;
				miniGameSpinParams.itemsFound = mysteryModel.itemsFound;
				if (miniGameSpinParams.saveData == null)
					miniGameSpinParams.saveData = new MetaMysterySaveData();
				miniGameSpinParams.saveData.characterName = WWW.EscapeURL(mysteryModel.CharacterName);
				miniGameSpinParams.saveData.levelId = mysteryModel.currentLevel;
				miniGameSpinParams.saveData.itemsState.Clear();
				
				miniGameSpinParams.saveData.isIntroComplete = mysteryModel.IsIntroComplete;
				miniGameSpinParams.saveData.isOutroComplete = mysteryModel.IsOutroComplete;
				miniGameSpinParams.saveData.SkipCountForLevel = mysteryModel.SkipCountForLevel;
				miniGameSpinParams.saveData.HintCountForLevel = mysteryModel.HintCountForLevel;
				// Each active item gets an entry whose flag is true when the item is not yet
				// found. For example, active items 3 and 7 with 7 found give (3, true) and (7,
				// false).
				foreach(int objIndex in mysteryModel.activeItemsInRoom)
				{
					if (!mysteryModel.itemsFound.Contains(objIndex))
						miniGameSpinParams.saveData.itemsState.Add(new MysteryItemState(objIndex, true));
					else
						miniGameSpinParams.saveData.itemsState.Add(new MysteryItemState(objIndex, false));
				}
            }

            SendSaveData<MetaMysteryMiniGameRoot, MetaMysterySpinResultVO, MetaMysteryMiniGameSpinParams>(objToSerialize, OnSaveCallback);
            VBLog.LeaveBreadcrumb("[SaveMetaMysteryDataCommand]: Request: " + JsonConvert.SerializeObject(objToSerialize));
        }

        protected void OnSaveCallback(MetaMysterySpinResultVO result)
        {
			IMetaSpinResultVO resultVO = result == null ? null : result as MetaMysterySpinResultVO;

			OnCallback(resultVO, result == null);
		}
	}
}
