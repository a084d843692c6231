/*
 * Once the base environment check passes, swaps the SpriteRenderer sprite on this object for
 * replacementSprite, and does nothing when no renderer is attached.
 */
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class CasinoPlusSpriteSwap : GlobalHudDetector
    {
        public UnityEngine.Sprite replacementSprite;
        protected override void Apply()
        {
            SpriteRenderer rend = GetComponent<SpriteRenderer>();
            if (rend != null)
            {
                rend.sprite = replacementSprite;
            }
        }
    }
}
