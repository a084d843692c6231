/*
 * Turns the presenter's CreateCoins request into a running coin spawner and reports back once the
 * batch has launched. OnCreateCoins builds a DiamondCoinSpawnView from the factory, finds its
 * DRCoinSpawner, starts the sound and spawns coins. OnCoinsSpawned removes the view, stops the
 * sound and calls EndGeneratingCoins. OnDestroyCoinsAction is the teardown that the presenter
 * triggers through DestroyCoins.
 */
using Between.Unity;
using Raltero.Slots.Audio;
using Raltero.Slots.Extensions.Vector3;
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Diamond
{
    public class DiamondCoinSpawnContainerView : MonoBehaviour
    {
        [SerializeField] private GameObject _coinTray;


        private IDiamondCoinSpawnContainerPM coinSpawnContainerPM;
        private IFactory<DiamondCoinSpawnView> coinSpawnFactory;
        private IAudioSources audioSources;
        private IAudioClipModel audioClipModel;
		
        private AudioClip clipToResume;
        private TimerTween tween;
        private DiamondCoinSpawnView coinSpawnView;
        private DRCoinSpawner coinSpawner;
        

        [Inject]
        public void Initialize(IDiamondCoinSpawnContainerPM coinSpawnContainerPM, IFactory<string, DiamondRevealingScatterViewJackpotWin> factory, IFactory<DiamondCoinSpawnView> coinFactory, 
            IFactory<BackgroundParticlesView> backgroundParticlesViewFactory, 
            RevealingScatterVO revealingScatterVO, IFactory<SolidDarkOverlayView> darkOverlayView,
            IAudioSources audioSources, IAudioClipModel audioClipModel)
        {
            coinSpawnFactory = coinFactory;
            this.coinSpawnContainerPM = coinSpawnContainerPM;
            this.coinSpawnContainerPM.CreateCoins += OnCreateCoins;
            this.coinSpawnContainerPM.DestroyCoinsAction += OnDestroyCoinsAction;
            this.audioSources = audioSources;
            this.audioClipModel = audioClipModel;
        }

        private void OnDestroyCoinsAction()
        {
            coinSpawner.CoinsSpawned -= OnCoinsSpawned;
            
            Destroy(coinSpawnView.gameObject);
            ResumeOriginalAudioClip();
        }

        private void OnCreateCoins(DRCoinSpawner.Quantity quantity)
        {
            coinSpawnView = coinSpawnFactory.Create();
            coinSpawner = coinSpawnView.GetComponentInChildren<DRCoinSpawner>();
            // The handler must be attached before SpawnCoins: with a zero-coin tier, CoinsSpawned
            // fires during that call, because a coroutine's first step runs inside StartCoroutine.
            coinSpawner.CoinsSpawned += OnCoinsSpawned;
            PlayScatterLoop();
            coinSpawner.SpawnCoins(quantity);
        }

        private void OnCoinsSpawned()
        {
            coinSpawner.CoinsSpawned -= OnCoinsSpawned;
            // Coins are parented under the spawner, so any still in flight are destroyed along
            // with the view.
            Destroy(coinSpawnView.gameObject);
            ResumeOriginalAudioClip();
            coinSpawnContainerPM.EndGeneratingCoins();            
        }


        //** AUDIO FUNCTIONS **

        private void PlayScatterLoop()
        {
            audioSources.SoundEffects.PlayLoop(audioClipModel.GetAudioClip(DiamondRevealingScatterSound.CoinWin), 0.0f);
        }

        private void ResumeOriginalAudioClip()
        {
            // Only stops the sound-effects source; nothing earlier is restored here.
            audioSources.SoundEffects.Stop();
        }


    }
}
