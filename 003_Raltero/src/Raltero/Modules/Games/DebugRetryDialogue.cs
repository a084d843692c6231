/*
 * Draws the same centred button as the out-of-coins dialogue, worded as a lost connection; on a
 * 1920×1080 screen it is 768×216 at (576, 432). A click destroys the object and fires
 * RetryPressed.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.Games
{
	
	public class DebugRetryDialogue : MonoBehaviour
	{

		public event Action RetryPressed = delegate { };
		
		void OnGUI()
		{
			float width = Screen.width * 0.4f;
			float height = Screen.height * 0.2f;
			float xPos = (Screen.width - width) * 0.5f;
			float yPos = (Screen.height- height) * 0.5f;
			
			if (GUI.Button(new Rect(xPos, yPos, width, height), "Lost connection. Try again."))
			{
				Destroy(this.gameObject);
				RetryPressed();
				RetryPressed = null;
			}
		}
		
	}
}
