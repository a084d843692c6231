/*
 * Loads and unloads the main game and the meta game. Each load is given a parent Transform and a
 * Zenject DiContainer and delivers a GameObject through OnLoad. It also reports a TLC name.
 */
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.meta.puzzlegame;
using com.norvedor.videobingo.zenject;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.loader
{
    public interface IVideoBingoLoader
    {
        void LoadMainGame(System.Action<GameObject> OnLoad, Transform parent, DiContainer container);

        void UnloadMetaGame();

        void LoadMetaGame(System.Action<GameObject> OnLoad, Transform parent, DiContainer container);

        void UnloadMainGame();

        string GetTLCName();
    }
}
