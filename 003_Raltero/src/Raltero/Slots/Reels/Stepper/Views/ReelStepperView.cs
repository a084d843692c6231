/*
 * Builds one reel as a ring. Each tile is parented to a container and rotated about X by its index
 * times 360/N. Stopping rotates the pivot back by the chosen index's angle.
 */
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Factories.Stepper;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Stepper.Views
{
public class ReelStepperView : MonoBehaviour
{
	[SerializeField] private int _tileCount = 3;
	[SerializeField] private int _stopPosition = 1;
	[SerializeField] private Transform symbolContainerTransform;
	[SerializeField] private Transform reelPivotTransform;
		
	private ITileStepperViewFactory _tileFactory;

	public List<ITileView> AllTiles { get; private set; }
	public int TileCount => _tileCount;
	public int StopPosition => _stopPosition;

	[Inject]
	private void Init(ITileStepperViewFactory tileFactory)
	{
		_tileFactory = tileFactory;
		AllTiles = new List<ITileView>();

		// Removes placeholder children left in the container. Unity's Destroy takes effect at the
		// end of the frame, and AllTiles starts empty.
		for (var i = 0; i < symbolContainerTransform.childCount; i++)
		{
			Destroy(symbolContainerTransform.GetChild(i).gameObject);
		}
	}

	public void Populate(ReelSymbolsProvider reelSymbolsProvider)
	{
		var deltaAngle = GetDeltaAngle(reelSymbolsProvider.Size);
		// Appends to AllTiles, so a second Populate on the same reel adds a second set of tiles.
		for (var i = 0; i < reelSymbolsProvider.Size; i++)
		{
			AllTiles.Add(InstantiateTile(reelSymbolsProvider.GetSymbol(i), i, deltaAngle));
		}
	}

	public void SetRotation(int symbolIndex, int numberOfSymbolsOnReel)
	{
		// Example: 20 symbols gives 18° steps. Stop 5 turns the pivot to 90°, the opposite of the
		// -90° that InstantiateTile gave tile 5.
		var deltaAngle = GetDeltaAngle(numberOfSymbolsOnReel);
		reelPivotTransform.localRotation = Quaternion.Euler(symbolIndex * deltaAngle, 0, 0);
	}

	private ITileView InstantiateTile(string symbolId, int index, float deltaAngle)
	{
		var tileStepperView = _tileFactory.Create(symbolId, index);
		tileStepperView.transform.parent = symbolContainerTransform;
		tileStepperView.transform.localPosition = Vector3.zero;
		tileStepperView.transform.localRotation = Quaternion.Euler(-index * deltaAngle, 0, 0);

		return tileStepperView;
	}

	private float GetDeltaAngle(int numberOfSymbolsOnReel)
	{
		return 360f / numberOfSymbolsOnReel;
	}
}
}
