/*
 * Scene view for the shooter level; it picks the camera used for click hit tests and gathers its
 * child LaneView components into a list ordered by lane id. The mediator must call InitView before
 * reading lanes or VBCamera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieLevelView : VBSceneView
	{
		public List<LaneView> lanes { get; set; }
		public LaneView this[int index] { get { return lanes[index]; } }
		public Camera VBCamera;

		public override bool InitView()
		{
			base.InitView();
			// A camera assigned in the Inspector is kept; otherwise the main camera is used.
			if (VBCamera == null)
			{
				VBCamera = UnityEngine.Camera.main;
			}

			lanes = new List<LaneView>();
			//added to get all the lanes
			LaneView[] LaneList = GetComponentsInChildren<LaneView>();
			// Slot i receives the lane whose laneId is i, so children found in id order 2,0,1 are
			// stored as 0,1,2 and the indexer matches lane ids.
			for (int i = 0; i < LaneList.Length; i++) 
			{
				lanes.Add(Array.Find(LaneList, p => p.laneId == i));
			}
			return true;
		}

		public override void Cleanup()
		{
			try
			{
				base.Cleanup();
				VBCamera = null;
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[ZombieLevelView]: Cleanup: Error",e));
			}
		}
	}
}
