/*
 * Stores an injected node-status map in the progression model and derives the current node from
 * it, which is also written as the metagame's current level. When every node is completed and the
 * check flag is set, the metagame is marked complete. OnTLCCompleteSignal fires only on the first
 * such transition. The command always ends by dispatching OnUpdateProgressionData.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class UpdateProgressionDataCommand : VBCommand
	{
		[Inject]
		public SortedDictionary<int,string> nodeStatus {get;set;}

		[Inject]
		public bool checkForTLCComplete { get; set; }

		[Inject]
		public INodeProgressionModel nodeProgressionModel {get;set;}
		[Inject]
		public OnUpdateProgressionData onUpdateProgressionData {get;set;}
		[Inject]
		public IMetaGameModel metaGameModel {get;set;}
		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal {get;set;}

		public override void Execute ()
		{
			base.Execute ();
			nodeProgressionModel.NodeStatus = nodeStatus;
			metaGameModel.currentLevel = nodeProgressionModel.CurrentNode = GetCurrentNode(nodeStatus);
			// Current node 0 means every node is completed. Checking isMetaGameComplete first
			// stops repeated updates from dispatching the complete signal again.
			if(nodeProgressionModel.CurrentNode == 0 && checkForTLCComplete)
			{
				if (!metaGameModel.isMetaGameComplete)
				{
					onTLCCompleteSignal.Dispatch();
				}

				metaGameModel.isMetaGameComplete = true;
				nodeProgressionModel.CurrentNodeStatus = ENUM_NODE_PROGRESSION_STATUS.LOCKED;
			}
			else if(nodeProgressionModel.CurrentNode != 0)
			{
				string statusStr ="";
				nodeStatus.TryGetValue(nodeProgressionModel.CurrentNode, out statusStr);
				nodeProgressionModel.CurrentNodeStatus = (ENUM_NODE_PROGRESSION_STATUS) Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), statusStr, true);
				
			}
			onUpdateProgressionData.Dispatch();
			Release();
		}

		private int GetCurrentNode(SortedDictionary<int, string> status)
		{
			// SortedDictionary iterates in ascending key order, so this finds the lowest id that
			// is not COMPLETED. Example: {1:COMPLETED, 2:INPROGRESS, 3:LOCKED} gives 2. An
			// all-completed or empty map gives 0.
			foreach( var item in status)
			{
				var itemStatus = (ENUM_NODE_PROGRESSION_STATUS) Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), item.Value, true);
				if(itemStatus != ENUM_NODE_PROGRESSION_STATUS.COMPLETED)
				{
					return item.Key;
				}
			}
			return 0;
		}
	}
}
