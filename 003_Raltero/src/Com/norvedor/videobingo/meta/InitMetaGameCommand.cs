/*
 * Builds the model's milestone popup list from the milestone data in the client config. It first
 * calls an overridable hook for extra config extraction, then logs the serialized model and
 * releases the command.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class InitMetaGameCommand : VBCommand
	{
		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		[Inject]
		private IVBNetworkService networkService;

		[InjectAttribute]
		public OnMetaSpinResult onMetaSpinResult { get; set; }

		[InjectAttribute]
		public IMetaGameModel metaGameModel { get; set; }

		public override void Execute()
		{
			base.Execute();

			ExtractConfigData();
			InitializeSlotConfig();

			Debug.LogWarning(" InitMetaGameCommand  (metaModel) :\n" + Newtonsoft.Json.JsonConvert.SerializeObject(metaGameModel));

			Release();
		}

		protected virtual void ExtractConfigData() { }

		protected void InitializeSlotConfig()
		{
			System.Collections.Generic.List<VBMilestoneDataVO> milestoneDataList = (networkService.GetVBConfig<IVbEngineConfig>().GetClientConfig() as VBClientConfig).GetMilestones<VBMilestoneDataVO>();
			metaGameModel.mileStoneData = milestoneDataList;
			metaGameModel.mileStones = new System.Collections.Generic.List<MileStonePopupInfo>();
			// With level IDs [5, 10, 15], this loop yields (5,false), (6,true), (11,true),
			// (15,false): the first level, then the level after each previous one as an intro,
			// then the last level. A single item yields only (5,false).
			for (int i = 0; i < milestoneDataList.Count; i++)
			{
				var item = milestoneDataList[i];
				if (i == 0)
				{
					metaGameModel.mileStones.Add(new MileStonePopupInfo(item.levelCompleteID, false));
				}
				else
				{
					var previousItem = milestoneDataList[i - 1];
					metaGameModel.mileStones.Add(new MileStonePopupInfo((previousItem.levelCompleteID + 1), true));
					if (i == milestoneDataList.Count - 1)
					{
						metaGameModel.mileStones.Add(new MileStonePopupInfo(item.levelCompleteID, false));
					}
				}
			}
		}
	}
}
