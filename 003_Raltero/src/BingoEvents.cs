/// <summary>
/// Two events with fixed names and no GetData payload: a game-start request, and its response,
/// which exposes whether the purchase succeeded through PurchaseSuccess.
/// </summary>
public class BingoGameStartRequestEvent : IBingoEvent {
  string IBingoEvent.GetName() {
    return "BingoGameStartRequestEvent";
  }

  object IBingoEvent.GetData() {
    return null;
  }
}

public class BingoGameStartResponseEvent : IBingoEvent {
  private bool mSuccessfulPurchase;

  public BingoGameStartResponseEvent(bool purchase_success) {
    mSuccessfulPurchase = purchase_success;
  }

  public bool PurchaseSuccess => mSuccessfulPurchase;

  string IBingoEvent.GetName() {
    return "BingoGameStartResponseEvent";
  }

  object IBingoEvent.GetData() {
    return null;
  }
}
