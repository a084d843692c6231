/*
 * Names image kinds: none, popup, shop, tile and button.
 */
namespace Frame.Purchases
{
   public enum ImageType
   {
      NONE,
      POPUP,
      SHOP,
      TILE,
      BUTTON
   }
}
