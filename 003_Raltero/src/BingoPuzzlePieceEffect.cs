using System.Collections;
using UnityEngine;

public class BingoPuzzlePieceEffect : MonoBehaviour, IBingoEventListener {
  // set from prefab
  public GameObject puzzlePrizeDaub;
  public GameObject puzzlePrizeDaub_AlignRight;

  // set programtically
  public BingoCardNumber cardNumberScript;

  // Use this for initialization
  void Start() {
    AddListeners();
  }


  void AddListeners() {
  }

  /// <summary>
  /// Flies this card number to the puzzle meter, then destroys its own game object.
  /// </summary>
  public IEnumerator AddPuzzlePiece() {
    // only if this is the prize puzzle piece
    if (cardNumberScript.IsPrizePuzzlePiece) {
      // spawn object in text
      GameObject newPuzzlePrizeDaub = null;

      SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPlayAudioEvent("PuzzlePieceAdded"));
      // The shown prize is 30% of the card value, rounded; it is computed apart from
      // ProcessPrizeForCard, which is given the same 0.3 ratio.
      int prize =
        Mathf.RoundToInt(BingoScoreCalculator.Instance.cardValue * 0.3f);

      SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGotPrizeEvent(
        cardNumberScript.cardParentIndex,
        cardNumberScript,
        BingoScoreCalculator.Instance.ProcessPrizeForCard(cardNumberScript.cardParentIndex, cardNumberScript,
          0.3f)));

      // use centered prefab for card1 and card 2.
      // for card3, use the right-aligned prefab.
      if (cardNumberScript.cardParentIndex == 2)
        newPuzzlePrizeDaub = Instantiate(puzzlePrizeDaub_AlignRight);
      else
        newPuzzlePrizeDaub = Instantiate(puzzlePrizeDaub);

      // re-parent
      Vector3 newScale = newPuzzlePrizeDaub.transform.localScale;
      newPuzzlePrizeDaub.transform.parent = BingoCardManager.Instance.puzzlePieceAnimTarget.parent;
      newPuzzlePrizeDaub.transform.position = transform.position;
      // Scale is saved before re-parenting and restored after, so the new parent's scale does not
      // change it.
      newPuzzlePrizeDaub.transform.localScale = newScale;

      // set prize amount
      newPuzzlePrizeDaub.GetComponentInChildren<UILabel>().text = "+" + FormatNumber(prize);

      // The prize label removes itself after 3 seconds.
      Destroy(newPuzzlePrizeDaub, 3);
    }

    // Assumes a TweenPosition on this object; the target is converted into the parent's local
    // space because TweenPosition works in local coordinates.
    TweenPosition pos = gameObject.GetComponent<TweenPosition>();
    pos.to = gameObject.transform.parent.InverseTransformPoint(BingoCardManager.Instance.puzzlePieceAnimTarget.position);
    pos.enabled = true;
    yield return new WaitForSeconds(pos.duration); // wait for animation

    // update the puzzle bar
    EventManager.TriggerEvent("AddPiece", 1, "in-game");

    SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPlayAudioEvent("PuzzlePieceNotification"));
    CleanupListeners();
    Destroy(gameObject);
  }

  private string FormatNumber(long numberValue) {
    // use a string to put in commas, they'll break up longer numbers for easier reading in post-game screens.
    return string.Format("{0:n0}", numberValue);
  }

  void OnDestroy() {
  }

  public bool HandleEvent(IBingoEvent evt) {
    return false;
  }

  public bool CleanupListeners() {
    return true;
  }
}
