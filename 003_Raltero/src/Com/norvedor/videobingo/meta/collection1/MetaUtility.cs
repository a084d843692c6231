/*
 * Shared helpers for the puzzle metagame: converting ENTRY_STATUS to and from the server's status
 * strings, building ordered or shuffled index lists for puzzle pieces, formatting a collection for
 * logs, and fading or scaling UI objects with LeanTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public static class MetaUtility
    {
		/// <summary>
		/// Appends each element's ToString followed by a comma, so {1,2} gives "1,2," with a
		/// trailing comma, and an empty collection gives an empty string.
		/// </summary>
		public static string PrintCollection <T>(IEnumerable<T> col)
		{
			StringBuilder str = new StringBuilder();
			foreach(T t in col)
			{
				str.Append(t.ToString() + ",");
			}
			return str.ToString();
		}

		/// <summary>
		/// Both "LOCKED" and any unrecognised string map to ENTRY_STATUS.None, so None stands for
		/// the locked state.
		/// </summary>
		public static ENTRY_STATUS StatusToEnum(string st)
		{
			switch(st)
			{
			case "LOCKED":
				return ENTRY_STATUS.None;
			case "UNLOCKED":
				return ENTRY_STATUS.Unlocked;
			case "INPROGRESS":
				return ENTRY_STATUS.InProgress;
			case "COMPLETED":
				return ENTRY_STATUS.Completed;
			default:
				return ENTRY_STATUS.None;
			}
		}

		/// <summary>
		/// Inverse of StatusToEnum for the four known values, with None written back as "LOCKED";
		/// any other enum value gives "NONE".
		/// </summary>
		public static string StatusToString(ENTRY_STATUS en)
		{
			switch(en)
			{
			case ENTRY_STATUS.None:
				return "LOCKED";
			case ENTRY_STATUS.Unlocked:
				return "UNLOCKED";
			case ENTRY_STATUS.InProgress:
				return "INPROGRESS";
			case ENTRY_STATUS.Completed:
				return "COMPLETED";
			default:
				return "NONE";
			}
		}

		/// <summary>
		/// Returns a shuffle of 0..count-1 in which no slot holds its own index; expects count of
		/// at least 2, since the do-while only ends once the result differs from the identity
		/// order.
		/// </summary>
		public static List<int> GetRandomOrder(int count)
		{
			List<int> result = new List<int>();
			List<int> orig = new List<int>();
			for (int i = 0; i < count; i++) 
			{
				result.Add (i);
				orig.Add (i);
			}
			System.Random rand = new System.Random ();
			do 
			{
				for (int i = 0; i < count; i++) 
				{
					int next = rand.Next (i, count);
					int temp = result[i];
					result[i] = result[next];
					result[next] = temp;
					// Each step leaves result[i] != i: a fixed point at slot 0 restarts the pass
					// (i becomes 0 after the increment), otherwise it moves one slot back, where
					// it holds i rather than i-1. Example, count 3: next 2 gives [2,1,0]; at i=1
					// next 1 leaves 1 fixed, so the swap gives [1,2,0]; at i=2 next 2 keeps 0,
					// result [1,2,0].
					if (result[i] == i) {
						if (i == 0) {
							i = -1;
						} else {
							int temp2 = result [i];
							result [i] = result [i - 1];
							result [i - 1] = temp2;
						}
					}
				}
			}while (orig.SequenceEqual (result));
			return result;
		}

		public static List<int> GetOredredList(int count)
		{
			List<int> result = new List<int>(count);
			for (int i = 0; i < count; i++) {
				result.Add (i);
			}
			return result;
		}
		
		/// <summary>
		/// Collects the Graphic components once and sets them to alphaFrom before the tween starts,
		/// so the first frame does not show the old alpha; children added after this call are not
		/// faded.
		/// </summary>
		public static void AnimateAlpha(GameObject obj, float alphaFrom = 0.0F, float alphaTo = 1F, float durationInSec = 2F, Action callback = null, LeanTweenType ease = LeanTweenType.linear)
		{
			Graphic[] graphicsArr = obj.GetComponentsInChildren<Graphic>();
			foreach (Graphic g in graphicsArr) {
				Color temp = g.color;
				temp.a = alphaFrom;
				g.color = temp;
			}

			LeanTween.value (obj, alphaFrom, alphaTo, durationInSec)
				.setOnUpdate((val)=>{
				foreach (Graphic g in graphicsArr) {
					Color temp = g.color;
					temp.a = val;
					g.color = temp;
				}
			}).setOnComplete(()=>{
				if(callback != null) callback();
			}).setEase(ease);
		}

		/// <summary>
		/// Snaps the uniform scale to scaleFrom first so the tween always starts from that size;
		/// the callback runs only when the tween completes.
		/// </summary>
		public static void AnimateScale(GameObject obj, float scaleFrom = 0.01F, float scaleTo = 1F, float durationInSec = 0.3F, Action callback = null, LeanTweenType ease = LeanTweenType.linear)
		{
			obj.transform.localScale = Vector3.one * scaleFrom;
			LeanTween.scale (obj, Vector3.one * scaleTo, durationInSec).setEase(ease).setOnComplete (()=>{
				if(callback != null) callback();
			});
		}
    }
}
