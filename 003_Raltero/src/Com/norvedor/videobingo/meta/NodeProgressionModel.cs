/*
 * Tracks node-by-node map progression. Node and sub-node statuses are stored as status-name
 * strings keyed by id. Unlock and auto-open decisions are made by comparing the injected
 * collections model's collectible count with its maxRequired. When sub-nodes exist, each sub-node
 * that is not locked adds an equal share of maxRequired to the count.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta
{
	public class NodeProgressionScreenInfo
	{
		public NodeProgressionScreenInfo (int levelsPerScreen, int numScreen)
		{
			this.levelsPerScreen = levelsPerScreen;
			this.numScreens = numScreen;
		}

		public int levelsPerScreen {get;set;}
		public int numScreens {get;set;}
	}

	
	public class NodeProgressionModel : INodeProgressionModel
	{
		[Inject]
		public CollectionsModel collectionsModel {get;set;}
		public SortedDictionary<int, string> NodeStatus {get;set;}
		public SortedDictionary<int, string> SubNodeStatus {get;set;}
		public int CurrentNode { get;set;}
		public ENUM_NODE_PROGRESSION_STATUS CurrentNodeStatus { get;set;}

		public NodeProgressionScreenInfo screenInfo {get; set;}
		/// <summary>
		/// Starts at node 1 in the LOCKED state until progression data arrives.
		/// </summary>
		public NodeProgressionModel ()
		{
			NodeStatus = new SortedDictionary<int, string> ();
			SubNodeStatus = new SortedDictionary<int, string> ();
			CurrentNode = 1;
			CurrentNodeStatus = ENUM_NODE_PROGRESSION_STATUS.LOCKED;
		}

		public ENUM_NODE_PROGRESSION_STATUS GetNodeStatus(int nodeId)
		{
			string status ="";
			NodeStatus.TryGetValue(nodeId, out status);
			// The stored string is parsed case-insensitively into the enum. The id must be
			// present: a missing key leaves status null, and Enum.Parse then throws.
			return (ENUM_NODE_PROGRESSION_STATUS) Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), status, true);
		}
		public ENUM_NODE_PROGRESSION_STATUS GetSubNodeStatus(int subNodeId)
		{
			string status ="";
			SubNodeStatus.TryGetValue(subNodeId, out status);
			return (ENUM_NODE_PROGRESSION_STATUS) Enum.Parse(typeof(ENUM_NODE_PROGRESSION_STATUS), status, true);
		}
		public bool IsCurrentNodeUnlocked()
		{
			// With no sub-nodes, the node counts as unlocked if it is already in progress or
			// unlocked, or if enough collectibles are held. With sub-nodes, only the credited
			// total from GetSubNodeCollectibleCount is used.
			if(SubNodeStatus == null || SubNodeStatus.Count == 0)
			{
				if(CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.INPROGRESS
				|| CurrentNodeStatus == ENUM_NODE_PROGRESSION_STATUS.UNLOCKED
				|| collectionsModel.GetCollectiblesCount() >= collectionsModel.maxRequired)
					return true;
			}
			else if(GetSubNodeCollectibleCount() >= collectionsModel.maxRequired)
				return true;
			return false;
		}

		public int GetSubNodeCollectibleCount()
		{
			int collectibleCount = collectionsModel.GetCollectiblesCount();
			// Sub-node ids are assumed to run from 1 to Count. Each one that is not locked adds
			// maxRequired/Count, using integer division. Example: maxRequired 10 and 3 sub-nodes
			// give 3 each. With 2 collected and sub-nodes 1 and 2 unlocked, the total is 2+3+3=8.
			for(int i= SubNodeStatus.Count ;i > 0; i--)
			{
				if(GetSubNodeStatus(i) != ENUM_NODE_PROGRESSION_STATUS.LOCKED)
				{
					collectibleCount += collectionsModel.maxRequired/SubNodeStatus.Count;
				}
			}
			return collectibleCount;
		}

		public bool CanAutoOpenMetagame()
		{
			// Without sub-nodes, auto-open needs the full maxRequired. With sub-nodes, one
			// sub-node's share is enough.
			if(SubNodeStatus == null || SubNodeStatus.Count == 0)
			{
				if(collectionsModel.GetCollectiblesCount() >= collectionsModel.maxRequired)
					return true;
			}
			else
			{
				return CheckAutoOpenOnSubNode();
			}
			return false;
		}

		private bool CheckAutoOpenOnSubNode()
		{
			try{
				int  collectibleCount= collectionsModel.GetCollectiblesCount();
				
				if ( collectibleCount > collectionsModel.maxRequired)
				{
					collectibleCount = collectionsModel.maxRequired;
				}

				// Example: maxRequired 10 and 4 sub-nodes give a threshold of 10/4=2. So 2 or more
				// collected, clamped to 10, opens the metagame.
				int  minCollectibleCount= collectionsModel.maxRequired/SubNodeStatus.Count;
				
				if (collectibleCount < minCollectibleCount)
				{
					return false;
				}

				return true;

			}
			catch (Exception e)
			{
				// Any failure is recorded as a breadcrumb and treated as "do not auto-open".
				VBLog.LeaveBreadcrumb(" CheckAutoOpenOnSubNode  exception   :::   " + e);
			}

			return false;
		}
	}
}
