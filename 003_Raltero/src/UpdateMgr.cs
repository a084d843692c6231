using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs every registered StaggeredUpdater once per frame. Updaters are found by name; a second
/// updater with the same name replaces the first. While the game is paused (time scale 0) only
/// updaters marked updateWhilePaused run.
/// </summary>
public class UpdateMgr : MonoBehaviour
{
	private static UpdateMgr mInst;

	private readonly Dictionary<string, StaggeredUpdater> mUpdaters = new Dictionary<string, StaggeredUpdater>();

	public static UpdateMgr Inst
	{
		get
		{
			if (mInst == null)
			{
				var go = new GameObject("UpdateMgr");
				mInst = go.AddComponent<UpdateMgr>();
			}
			return mInst;
		}
	}

	/// <summary>
	/// Null when no updater of that name has started yet.
	/// </summary>
	public StaggeredUpdater GetStaggeredUpdater(string updaterName)
	{
		StaggeredUpdater updater;
		mUpdaters.TryGetValue(updaterName ?? "", out updater);
		return updater;
	}

	public void RegisterStaggeredUpdater(StaggeredUpdater updater)
	{
		mUpdaters[updater.updaterName ?? ""] = updater;
	}

	private void Update()
	{
		bool paused = Time.timeScale == 0f;
		foreach (var updater in new List<StaggeredUpdater>(mUpdaters.Values))
		{
			if (updater != null && updater.isActiveAndEnabled && (!paused || updater.updateWhilePaused))
			{
				updater.PerformUpdates();
			}
		}
	}

	private void OnDestroy()
	{
		if (mInst == this)
		{
			mInst = null;
		}
	}
}
