/*
 * Draws a centred IMGUI button, 40% of screen width by 20% of height, saying coins ran out. A
 * click destroys the GameObject, calls the RetryPressed subscribers and then sets the event to
 * null.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.Games
{
	
	public class DebugOutOfCoinsDialogue : MonoBehaviour
	{

		public event Action RetryPressed = delegate { };
		
		void OnGUI()
		{
			float width = Screen.width * 0.4f;
			float height = Screen.height * 0.2f;
			float xPos = (Screen.width - width) * 0.5f;
			float yPos = (Screen.height- height) * 0.5f;
			
			if (GUI.Button(new Rect(xPos, yPos, width, height), "You don't have enough coins, click to add coins"))
			{
				Destroy(this.gameObject);
				RetryPressed();
				RetryPressed = null;
			}
		}
		
	}
}
