/*
 * Payload for a game start: card count, animation delay and load state.
 */
namespace com.norvedor.videobingo
{
  public class GameStartDataVO : DataVO
  {
    public int cardsSelected { get; set; }
    public float animDuration { get; set; }
    public GameLoadState gameLoadType { get; set; }

    /// <summary>
    /// delayInSeconds is stored as animDuration, so readers see the delay under that name.
    /// </summary>
    public GameStartDataVO(bool isPhone, int cardsSelected, float delayInSeconds, GameLoadState gameLoadType)
    {
      this.isPhone = isPhone;
      this.cardsSelected = cardsSelected;
      this.animDuration = delayInSeconds;
      this.gameLoadType = gameLoadType;
    }

    /// <summary>
    /// Defaults: not phone, no cards, zero delay and GameDefaultLoad.
    /// </summary>
    public GameStartDataVO()
    {
      this.isPhone = false;
      this.cardsSelected = 0;
      this.animDuration = 0;
      this.gameLoadType = GameLoadState.GameDefaultLoad;
    }
  }
}
