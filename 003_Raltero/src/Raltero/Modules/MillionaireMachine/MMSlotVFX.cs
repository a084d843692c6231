/*
 * Swaps the material of one child Text to a highlight for a given number of seconds, then restores
 * the Original material.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.MillionaireMachine {
	public class MMSlotVFX : MonoBehaviour {
		public Material JackpotFont;
		public Material WinFont;
		public Material Original;

		public void SwitchWinningFont( int index, float time ) {
			StartCoroutine( LastingWinningTime( index, time ) );
		}

		IEnumerator LastingWinningTime( int index, float time ) {
			// Child index 4 gets the jackpot font, and every other index gets the win font.
			if ( index == 4 )
				transform.GetChild( index ).GetComponent<Text>().material = JackpotFont;
			else
				transform.GetChild( index ).GetComponent<Text>().material = WinFont;

			yield return new WaitForSeconds( time );

			// After the wait the object or that child may be gone, so the restore is skipped
			// rather than calling GetChild with an index that is out of range.
			if ( transform == null || transform.childCount <= index )
				yield break;

			transform.GetChild( index ).GetComponent<Text>().material = Original;
		}
	}
}
