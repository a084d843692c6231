using UnityEngine;

using FrameLib.PlayerPrefab;
using Games.CalneVel.Conductor;
using Raltero.Saving.Framework;
using Games.CalneVel.Utils;
using Zenject;
using Raltero.MobileSave;

/// <summary>
/// Bingo Progression Manager.
/// </summary>
public class BingoProgressionManager : MonoBehaviour {

	private int _puzzlePiecesPerCard;

	/// <summary>
	/// Gets a value indicating whether this <see cref="BingoProgressionManager"/> is puzzle progression active.
	/// </summary>
	/// <value><c>true</c> if is puzzle progression active; otherwise, <c>false</c>.</value>
	public bool IsPuzzleProgressionActive
	{
		// Puzzle progression is always off, so help text always shows the prize ball message.
		get { return false; }
	}

	public int PuzzlePiecesPerCard
	{
		// Always returns 1; the backing field is overwritten on every read.
		get { _puzzlePiecesPerCard = 1; return _puzzlePiecesPerCard; }
    }

	// Handle singleton instance
	private static BingoProgressionManager _instance;
	/// <summary>
	/// Falls back to a scene search until Awake has stored the instance.
	/// </summary>
	public static BingoProgressionManager Instance {
		get {
			if (_instance == null) {
				return (BingoProgressionManager)FindObjectOfType(typeof(BingoProgressionManager));
			}
			
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
	}
}
