/*
 * Ties one IEnumerator to a node in a named StaggeredUpdater so its updates can be switched on and
 * off; Create returns null if no updater is found, and the static OnEnable/OnDisable ignore a null
 * helper. The node is made on first Enable and reused after.
 */
using UnityEngine;
using System.Collections;

public class StaggeredUpdaterHelper
{
	private IEnumerator function;
	private StaggeredUpdater updater;
	private StaggeredUpdater.Node updateNode;
	
	public static StaggeredUpdaterHelper Create(string updaterName, IEnumerator function, bool initiallyEnabled = true)
	{
		StaggeredUpdaterHelper helper = new StaggeredUpdaterHelper();
		helper.updater = StaggeredUpdater.Inst(updaterName);
		
		if (helper.updater == null) {
			return null;
		}
		
		helper.function = function;
		
		if (initiallyEnabled) {
			helper.Enable();
		}
		
		return helper;
	}
	
	public static void OnEnable(StaggeredUpdaterHelper updaterHelper)
	{
		if (updaterHelper != null) {
			updaterHelper.Enable();
		}
	}
	
	public static void OnDisable(StaggeredUpdaterHelper updaterHelper)
	{
		if (updaterHelper != null) {
			updaterHelper.Disable();
		}
	}
	
	private void Enable()
	{
		if (updateNode == null) {
			updateNode = updater.StartUpdating(function);
		}
		else {
			// Relinks the kept node; StartUpdating refuses a node still linked, so a repeat Enable
			// adds nothing.
			updater.StartUpdating(updateNode);
		}
	}
	
	private void Disable()
	{
		if (updater != null) {
			updater.StopUpdating(updateNode);
		}
	}
}
