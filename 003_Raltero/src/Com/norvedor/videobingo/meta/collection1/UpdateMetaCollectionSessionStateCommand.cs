/*
 * Loads the collection metagame's initial session state from the server, reports it through
 * OnSessionDataReceived, and on success stores the required collectible count and publishes each
 * progression node's status, with unlocked nodes shown as locked.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.collection1
{
	public class UpdateMetaCollectionSessionStateCommand : UpdateMetaGameSessionStateCommand
	{
		public override void Execute()
		{
			// The reply arrives later through OnCallback, so Retain keeps the command alive for
			// it.
			avc.GetInitialState<VBCollectionSessionState>(OnCallback);
			Debug.LogWarning (" UpdateMetaCollectionSessionStateCommand ");
			Retain ();
		}

		private void OnCallback(VBCollectionSessionState result)
		{
			VBLog.LeaveBreadcrumb("[UpdateMetaCollectionSessionStateCommand]: Response : " + JsonConvert.SerializeObject(result));
			// A failed request is reported through OnSessionDataReceived and nothing further is read.
			OnSessionDataReceived(result == null, result);
			if (result == null)
				return;
			//set bingo number required count
			collectionsModel.maxRequired = result.GetCollectiblesRequired();
			UpdateProgressionNodeStatus ( result.miniGameSpinParams.levelStatus);
		}

		private void UpdateProgressionNodeStatus ( SortedDictionary<int,string> resultStatus)
		{
			// An exception before the dispatch, such as from a null status map, means no status is
			// sent; it is logged and not rethrown.
			try 
			{
				var tempStatus = resultStatus;
				// A new SortedDictionary keeps node ids in ascending order and leaves the server's
				// dictionary unchanged.
				SortedDictionary<int, string> progressionNodesStatus = new SortedDictionary<int, string>();
				foreach (KeyValuePair<int, string> var in tempStatus) {
					// Only UNLOCKED is rewritten to LOCKED; other values, including unknown
					// strings, pass through unchanged. Example: {1:COMPLETED, 2:UNLOCKED} becomes
					// {1:COMPLETED, 2:LOCKED}.
					string status = MetaUtility.StatusToEnum(var.Value) == ENTRY_STATUS.Unlocked ? MetaUtility.StatusToString(ENTRY_STATUS.None) : var.Value;					
					progressionNodesStatus.Add(var.Key, status);
				}
				nodeStatus.Dispatch(progressionNodesStatus, true);
				VBLog.LeaveBreadcrumb("[UpdateMetaCollectionSessionStateCommand]: UpdateProgressionNodeStatus  : level status = " + JsonConvert.SerializeObject(progressionNodesStatus));
			} 
			catch (System.Exception e) 
			{
				VBLog.LogHandledException ( new LogException ("[UpdateMetaCollectionSessionStateCommand]: UpdateProgressionNodeStatus: error") ); 
				Debug.LogException(e);
			}
		}

	}
}
