/*
 * Scene installer that binds itself as the single IMinigameDataProvider, serving minigame data set
 * in the Inspector instead of data parsed from a spin.
 */
using UnityEngine;
using Zenject;

namespace Diamond.Minigame
{
    public class FakeMinigameDataProvider : MonoInstaller, IMinigameDataProvider
    {
        [SerializeField]
        private MinigameData data;

        public MinigameData Data => data;

        public override void InstallBindings()
        {
            Container.BindInstance((IMinigameDataProvider)this).AsSingle();
        }
    }
}
