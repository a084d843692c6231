/*
 * Gives every UISprite in the list the same sprite name once the base environment check passes.
 */
using System.Collections.Generic;

namespace IxnoLio.GlobalHud
{
    public class CasinoPlusUISpriteSwap : GlobalHudDetector
    {
        public string newSpriteName;
        public List<UISprite> sprites;
        protected override void Apply()
        {
            for (int i = 0; i < sprites.Count; ++i)
            {
                sprites[i].spriteName = newSpriteName;
            }
        }
    }
}
