/*
 * Pairs a level id with the chosen option number, and the mediator dispatches one per button
 * click.
 */
using UnityEngine;
using UnityEngine.Events;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class OptionsVO
	{
		public int levelId { get; set; }
		public int selectedOption { get; set; }

		public OptionsVO (int levelId, int selectedOption)
		{
			this.levelId = levelId;
			this.selectedOption = selectedOption;
		}
	}
}
