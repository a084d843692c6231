/*
 * Scrolls a horizontal race track so the trailing NPC stays in view and shows a reached/total cell
 * counter. SetScrollRatio runs per new level: it resets the scroll, works out from the screen
 * aspect ratio how many cells fit with and without the start line, and derives the normalized
 * scroll per cell and an end cap. MoveMapToCell uses those values to tween the ScrollRect forward.
 * After the first scroll, totalCellInScreen switches to the count without the start line.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceMapView : VBSceneView
	{
		public RaceNPCView[] raceNPCViews;
		public GameObject trackMeter;
		public RectTransform startLineRect;
		public RectTransform finishLineRect;
		public ScrollRect mapScrollRect;
		public LeanTweenType mapScreenLeanTweenType;
		public Text distanceMeter;

		/// <summary>
		/// Number of track columns, set by RaceMapMediator from currentLevelInfo.trackCol.
		/// </summary>
		public int totalCell;
		public int totalCellInScreen;
		public int cellOffset;//refrence paramater
		public float cellWidth;//refrence paramater
		public float finishLineExtraSpace;//refrence paramater
		public float refrenceAspectRatio;//refrence paramater
		public float cellThreshold;//refrence paramater

		private float mapScrollRatioPerCell;
		private float offSet;
		/// <summary>
		/// These two hold whole numbers after truncation, though they are stored as floats.
		/// </summary>
		private float totalCellWithStartPosition;
		private float totalCellWithOutStartPosition;
		private int firstPositionNPCCellNumber;
		private int lastPositionNPCCellNumber;
		/// <summary>
		/// Cells scrolled past since the last SetScrollRatio.
		/// </summary>
		private int mapCurrentCellposition;
		private LTDescr mapTween;

		public override bool InitView ()
		{
			base.InitView ();
			return true;
		}

		public void SetScrollRatio()
		{
			mapCurrentCellposition = 0;
			mapScrollRect.horizontalNormalizedPosition = 0;
			//get width of screen and totalCell Per Screen with start position
			MaxCellPerScreenWithStartPosition ();
			//get width of screen and totalCell Per Screen without start position
			MaxCellPerScreenWithoutStartPosition ();
			//adjust the value of cell per screen according to the muximum number of cell per the length of track
			//totalCellInScreenWithStartPosition should be less then or equal to totalCellInScreenWithoutStartPosition
			if (totalCellWithStartPosition >= totalCellWithOutStartPosition) {
				// Keeps the count without the start line above the count with it, so the view
				// shows more cells after the first scroll.
				totalCellWithOutStartPosition = totalCellWithStartPosition + 1;
			}
			//set main totalCellInScreen value
			SetTotalCellPerScreen ();
			//calculate ratio per cell( per cell )
			// scrollableCells =  (total-CellWidth(ContentWidth)/cellwidth + totalCell) - totalCellInScreen
			// activeRatio = 1 / (scrollableCells)
			mapScrollRatioPerCell = 1 / ((this.finishLineRect.rect.width / cellWidth) + totalCell - totalCellInScreen);
			//adding extra space at end of the track
			offSet =  1 - (mapScrollRatioPerCell * (this.finishLineExtraSpace/cellWidth));
			UpdateDistanceMeter ();
		}

		private void SetTotalCellPerScreen()
		{
			if (totalCell > totalCellWithStartPosition) {
				totalCellInScreen = (int)totalCellWithStartPosition;
			} else {
				totalCellInScreen = totalCell;
			}
		}

		/// <summary>
		/// Follows lastPositionNPCCellNumber, the lowest NPC position. Example with ratio 1/15, a
		/// start line one cell wide and cellOffset 2: trailing NPC at 6 from cell 0 gives count 4,
		/// target (1+4)/15 ≈ 0.333 and mapCurrentCellposition 4. Trailing NPC at 9 then gives count
		/// 3 and a target of 0.333 + 0.2 = 0.533. A count of zero or less leaves the map still.
		/// </summary>
		public void MoveMapToCell()
		{
			SetNPCCellNumber ();
			float mapScrollValue = 0;
			int count = lastPositionNPCCellNumber - mapCurrentCellposition - cellOffset;
			if (count > 0) {
				if (mapCurrentCellposition == 0) {
					// The first scroll also skips the start line's width in cells.
					mapScrollValue = mapScrollRect.horizontalNormalizedPosition + ((this.startLineRect.rect.width / cellWidth) + count) * mapScrollRatioPerCell;
				} else {
					mapScrollValue = mapScrollRect.horizontalNormalizedPosition + count * mapScrollRatioPerCell;
				}
				// Capped at offSet so the extra finish space stays visible at the end.
				if (mapScrollValue > offSet) {
					mapScrollValue = offSet;
				}
				MoveMap (mapScrollRect.horizontalNormalizedPosition, mapScrollValue, 0.8f);
				mapCurrentCellposition += count;
				if (totalCellInScreen != (int)totalCellWithOutStartPosition) {
					totalCellInScreen = (int)totalCellWithOutStartPosition;
				}
			}
			// Runs even with no scroll, so the meter matches totalCellInScreen.
			UpdateDistanceMeter ();
		}

		/// <summary>
		/// firstPositionNPCCellNumber ends as the highest currentPosition and
		/// lastPositionNPCCellNumber as the lowest. The lowest starts at 99, so it stays 99 when
		/// every position is 99 or more.
		/// </summary>
		public void SetNPCCellNumber()
		{
			//Assuming that there are at least two NPc racing
			firstPositionNPCCellNumber = 0;
			lastPositionNPCCellNumber = 99;
			for (int i = 0; i < raceNPCViews.Length; i++) {
				if (raceNPCViews [i].currentPosition > firstPositionNPCCellNumber) {
					firstPositionNPCCellNumber = raceNPCViews [i].currentPosition;
				}
				if (raceNPCViews [i].currentPosition < lastPositionNPCCellNumber) {
					lastPositionNPCCellNumber = raceNPCViews [i].currentPosition;
				}
			}
		}
	
		/// <summary>
		/// Tweens a float from startPos to endPos over time seconds with the chosen easing, writing
		/// each value to horizontalNormalizedPosition.
		/// </summary>
		public void MoveMap(float startPos,float endPos,float time)
		{
			mapTween = LeanTween.value 
				(mapScrollRect.gameObject, startPos, endPos, time)
				.setOnUpdate (OnUpdateMapScroll)
				.setEase (mapScreenLeanTweenType)
				.setOnComplete(OnMapScrollComplete);
			
		}

		/// <summary>
		/// Example: scrolled 4 cells, 8 cells on screen and totalCell 20 shows "12/20"; scrolled 15
		/// with 8 on screen exceeds 20 and shows "20/20".
		/// </summary>
		private void UpdateDistanceMeter()
		{
			int currentPosition;
			if (mapCurrentCellposition + totalCellInScreen <= totalCell) {
				currentPosition = mapCurrentCellposition + totalCellInScreen;
			} else {
				currentPosition = totalCell;
			}
			distanceMeter.text = currentPosition.ToString() + "/" + totalCell.ToString ();
		}

		private void OnUpdateMapScroll(float val)
		{
			mapScrollRect.horizontalNormalizedPosition = val;
		}

		private void OnMapScrollComplete()
		{
			RemoveTween (mapTween);
		}

		private void RemoveTween(LTDescr tween)
		{
			if (tween != null && tween.id > -1) {
				LeanTween.cancel(tween.id);
				tween = null;
			}
		}

		private void MaxCellPerScreenWithStartPosition()
		{
			float aspectRatio = (float)Screen.width / (float)Screen.height;
			if (aspectRatio <= refrenceAspectRatio) {
				totalCellWithStartPosition = 7;
			} else {
				totalCellWithStartPosition = (aspectRatio * (7 + (this.startLineRect.rect.width / cellWidth))) / refrenceAspectRatio;
				totalCellWithStartPosition -= (this.startLineRect.rect.width / cellWidth);
				if (totalCellWithStartPosition % 1 > cellThreshold) {
					totalCellWithStartPosition++;
				}
			}
			totalCellWithStartPosition = (int)totalCellWithStartPosition;
		}

		/// <summary>
		/// Same scheme with 8 cells, plus the start line's cells minus one. Example with the same
		/// inputs: 2×8/1.5 + 1 - 1 ≈ 10.67, whose 0.67 fraction rounds it to 11.
		/// </summary>
		private void MaxCellPerScreenWithoutStartPosition()
		{
			float aspectRatio =(float) Screen.width/(float)Screen.height;
			if (aspectRatio <= refrenceAspectRatio) {
				totalCellWithOutStartPosition = 8;
			} else {
				totalCellWithOutStartPosition = (aspectRatio *8) / refrenceAspectRatio;
				totalCellWithOutStartPosition += (this.startLineRect.rect.width / cellWidth);
				totalCellWithOutStartPosition --;
				if (totalCellWithOutStartPosition % 1 > cellThreshold) {
					totalCellWithOutStartPosition++;
				}

			}
			totalCellWithOutStartPosition = (int)totalCellWithOutStartPosition;
		}

		public override void Cleanup ()
		{
			try {
				// Cancels a running map tween by id.
				RemoveTween (mapTween);
			} catch(Exception e) {
				VBLog.LogHandledException (new LogException (
					$"[RaceMapView]: Cleanup: Error", e));
			}
			base.Cleanup ();
		}
	}
}
