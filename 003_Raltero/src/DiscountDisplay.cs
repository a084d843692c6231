/*
 * Listens for three setup events and, after each one, rewrites two labels from the total cost of
 * the selected cards.
 */
using UnityEngine;

public class DiscountDisplay : MonoBehaviour, IBingoEventListener {
  public UILabel line1;
  public UILabel line2;

  void Awake() {
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSetupCardValueChange");
    SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSetupCardNumberChange");
  }

  public bool CleanupListeners() {
    SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameSetupEvent");
    SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSetupCardValueChange");
    SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoSetupCardNumberChange");
    return true;
  }

  public bool HandleEvent(IBingoEvent evt) {
    // Invoke with zero delay runs CalculateText on a later update, after the current dispatch has
    // returned. Each event schedules its own call.
    Invoke(nameof(CalculateText), 0f);
    return false;
  }

  private void CalculateText() {
    // total price of all selected cards decides which savings label is shown
    long totalCost = BingoScoreCalculator.Instance.cardValue * BingoScoreCalculator.Instance.SelectedCards;

    if (totalCost < 10000) {
      line1.text = "HOT\nITEM!";
      line2.text = "";
      return;
    }

    line1.text = "";

    if (totalCost == 10000) {
      line2.text = "SAVE\n20%";
    } else if (totalCost == 15000) {
      line2.text = "SAVE\n14%";
    } else if (totalCost == 20000) {
      line2.text = "SAVE\n11%";
    } else if (totalCost == 30000) {
      line2.text = "SAVE\n14%";
    } else if (totalCost == 40000) {
      line2.text = "SAVE\n17%";
    } else if (totalCost == 50000) {
      line2.text = "SAVE\n17%";
    } else if (totalCost == 60000) {
      line2.text = "SAVE\n15%";
    } else if (totalCost == 100000) {
      line2.text = "SAVE\n16%";
    } else if (totalCost == 150000) {
      line2.text = "SAVE\n19%";
    } else if (totalCost == 200000) {
      line2.text = "SAVE\n17%";
    } else {
      line2.text = "SAVE\n26%";
    }
  }
}
