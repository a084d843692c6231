/*
 * Holds the room anchor, the loading overlay, the reward dialog and the asset references used by
 * the mystery game mediator. On init it initialises nested scene views; on cleanup it destroys the
 * spawned room and unloads unused assets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.mystery{
	public class MysteryGameView : VBSceneView
	{
		public Transform RoomObjectMarker;
		public GameObject roomObject{get;set;}

		[SerializeField]
		private MetaMysteryAssetReferences _assets;
		internal MetaMysteryAssetReferences AssetList
		{
			get{return _assets;}
		}

		public GameObject RoomLoadingObject;

		public MysteryLevelRewardView RewardDialog; 

		public override bool InitView ()
		{
			base.InitView ();
			InitChildViews ();
			return true;
		}

		/// <summary>
		/// GetComponentsInChildren returns this object's own component too, which is why it is
		/// skipped. Only active children are found. Errors are logged with their message only.
		/// </summary>
		private void InitChildViews(){
			try{
				var children = this.gameObject.GetComponentsInChildren<VBSceneView>();
				foreach(var child in children){
					if(child.gameObject != this.gameObject){
						child.Init();
					}
				}
			}catch(Exception e){
				VBLog.LogHandledException (new Exception("[MysteryGameView]: Exception : " + e.Message));
			}
		}

		/// <summary>
		/// The finally block runs base.Cleanup even if destroying the room or unloading fails.
		/// </summary>
		public override void Cleanup ()
		{
			try{
				GameObject.Destroy(roomObject);
				roomObject = null;
				RoomObjectMarker = null;
				Resources.UnloadUnusedAssets();
			}catch(Exception e){
				VBLog.LogHandledException (new LogException("[MysteryGameView]: Cleanup: Error", e));
			}finally{
				base.Cleanup();
			}
		}
	}
}
