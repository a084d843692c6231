/*
 * Wires up win presentation in the dependency container. WinComponentsConfigVO carries the
 * settings. The MonoInstaller copies its inspector fields into a new VO and installs
 * WinComponentsInstaller with it. That installer clamps the count-up offset and copies the
 * range-sound arrays into lists. It then binds singletons for win lines, scatter animation, win
 * count-up and total wins, along with delegate types that call methods on those singletons.
 * Finally it binds the config itself and installs three audio maps.
 */
using Raltero.Slots.Audio;
using Raltero.Slots.GameFeatures.ScatterAttention;
using Raltero.Slots.WinPresentation.Features.TotalWins;
using Raltero.Slots.WinPresentation.Features.WinCountUp;
using Raltero.Slots.WinPresentation.Features.WinLines;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features
{
    #region VO

    /// <summary>
    /// Fields mirror WinComponentsMonoInstaller one for one, and the constructor takes them in the
    /// same order. A new setting must be added to both classes and to the constructor call in
    /// InstallBindings.
    /// </summary>
    [global::System.Serializable]
    public class WinComponentsConfigVO
    {
        [SerializeField, EnumSFX(typeof(ScatterAttentionAudio))]
        public AudioClipMap sound;
        [SerializeField]
        public float winCountUpTimeInSeconds;
        [SerializeField]
        public float winCountUpTimeOffset;
        [SerializeField, EnumSFX(typeof(WinCountUpAbortAudio))]
        public AudioClipMap winCountUpAbortAudio;
        [SerializeField]
        public bool baseGameAutomaticAbortSound;
        [SerializeField]
        public bool freeSpinsAutomaticAbortSound;
        [SerializeField, EnumSFX(typeof(WinCountUpAbortAudio))]
        public AudioClipMap freeSpinsWinCountUpAbortAudio;
        [SerializeField]
        public WinCountUpRangeSoundVO[] winCountUpRangeSounds;
        [SerializeField]
        public WinCountUpRangeSoundVO[] freeSpinsWinCountUpRangeSounds;
        /// <summary>
        /// Read by ShowWinEmphasisTask through the bound config, which instantiates it for each
        /// emphasis.
        /// </summary>
        [SerializeField]
        public GameObject winEmphasisPrefab;

        public WinComponentsConfigVO(AudioClipMap sound,
        float winCountUpTimeInSeconds, 
        float winCountUpTimeOffset,
        AudioClipMap winCountUpAbortAudio, 
        bool baseGameAutomaticAbortSound, 
        bool freeSpinsAutomaticAbortSound,
        AudioClipMap freeSpinsWinCountUpAbortAudio,
        WinCountUpRangeSoundVO[] winCountUpRangeSounds,
        WinCountUpRangeSoundVO[] freeSpinsWinCountUpRangeSounds,
        GameObject winEmphasisPrefab)
        {
            this.sound = sound;

            this.winCountUpTimeInSeconds = winCountUpTimeInSeconds;
            this.winCountUpTimeOffset = winCountUpTimeOffset;
            this.winCountUpAbortAudio = winCountUpAbortAudio;
            this.baseGameAutomaticAbortSound = baseGameAutomaticAbortSound;
            this.freeSpinsAutomaticAbortSound = freeSpinsAutomaticAbortSound;
            this.freeSpinsWinCountUpAbortAudio = freeSpinsWinCountUpAbortAudio;
            this.winCountUpRangeSounds = winCountUpRangeSounds;
            this.freeSpinsWinCountUpRangeSounds = freeSpinsWinCountUpRangeSounds;
            this.winEmphasisPrefab = winEmphasisPrefab; 
        }
    }

    #endregion
    /// <summary>
    /// Binds components involved with presenting a win
    /// </summary>
    public class WinComponentsMonoInstaller : MonoInstaller
    {
        #region Fields

        [SerializeField, EnumSFX(typeof(ScatterAttentionAudio))]
        private AudioClipMap sound;
        [SerializeField]
        private float winCountUpTimeInSeconds;
        [SerializeField]
        private float winCountUpTimeOffset;
        [SerializeField, EnumSFX(typeof(WinCountUpAbortAudio))]
        private AudioClipMap winCountUpAbortAudio;
        [SerializeField]
        private bool baseGameAutomaticAbortSound;
        [SerializeField]
        private bool freeSpinsAutomaticAbortSound;
        [SerializeField, EnumSFX(typeof(WinCountUpAbortAudio))]
        private AudioClipMap freeSpinsWinCountUpAbortAudio;
        [SerializeField]
        private WinCountUpRangeSoundVO[] winCountUpRangeSounds;
        [SerializeField]
        private WinCountUpRangeSoundVO[] freeSpinsWinCountUpRangeSounds;
        [SerializeField]
        private GameObject winEmphasisPrefab;

		#endregion

		#region MonoInstaller

		public override void InstallBindings()
        {
            // The VO is passed as the installer's only extra argument, where it fills
            // WinComponentsInstaller's constructor.
            Container.Install<WinComponentsInstaller>(new object[] { new WinComponentsConfigVO(sound,
                    winCountUpTimeInSeconds, winCountUpTimeOffset, winCountUpAbortAudio, baseGameAutomaticAbortSound,
                    freeSpinsAutomaticAbortSound, freeSpinsWinCountUpAbortAudio, winCountUpRangeSounds, freeSpinsWinCountUpRangeSounds, winEmphasisPrefab) });
        }

        #endregion
    }

    /// <summary>
    /// Binds components involved with presenting a win
    /// </summary>
    public class WinComponentsInstaller : Installer
    {
        #region Fields

        /// <summary>
        /// Kept whole so it can be bound and its audio maps installed; the fields below are
        /// adjusted copies.
        /// </summary>
        private WinComponentsConfigVO config;

        private float winCountUpTimeInSeconds;
        private float winCountUpTimeOffset;
        private List<WinCountUpRangeSoundVO> winCountUpRangeSounds;
        private List<WinCountUpRangeSoundVO> freeSpinsWinCountUpRangeSounds;
        private bool baseGameAutomaticAbortSound;
        private bool freeSpinsAutomaticAbortSound;
        private GameObject winEmphasisPrefab;

        #endregion

        #region Constructors

        public WinComponentsInstaller(WinComponentsConfigVO config)
        {
            winCountUpTimeInSeconds = config.winCountUpTimeInSeconds;
            // Clamps the offset into the range 0 to the count-up time. For example, with a 3
            // second count-up, 5 becomes 3, -1 becomes 0 and 1.5 is kept.
            winCountUpTimeOffset = Mathf.Min(Mathf.Max(0, config.winCountUpTimeOffset), config.winCountUpTimeInSeconds);
            // Both arrays are copied into new lists; a null array throws ArgumentNullException
            // here.
            winCountUpRangeSounds = new List<WinCountUpRangeSoundVO>(config.winCountUpRangeSounds);
            freeSpinsWinCountUpRangeSounds = new List<WinCountUpRangeSoundVO>(config.freeSpinsWinCountUpRangeSounds);
            baseGameAutomaticAbortSound = config.baseGameAutomaticAbortSound;
            freeSpinsAutomaticAbortSound = config.freeSpinsAutomaticAbortSound;
            winEmphasisPrefab = config.winEmphasisPrefab;
            this.config = config;
        }

        #endregion

        #region MonoInstaller

        public override void InstallBindings()
        {
            BindWinLines();
            BindAnimateScatters();
            BindWinCountUp();
            BindTotalWins();

            // Binding the config lets other classes, such as ShowWinEmphasisTask, inject it.
            Container.Bind<WinComponentsConfigVO>().FromInstance(config);

            // Each clip map is read as the values of its audio enum and installed into this
            // container.
            config.sound.GetValues<ScatterAttentionAudio>().InstallAudio(Container);
            config.winCountUpAbortAudio.GetValues<WinCountUpAbortAudio>().InstallAudio(Container);
            config.freeSpinsWinCountUpAbortAudio.GetValues<FreeSpinsWinCountUpAbortAudio>().InstallAudio(Container);
        }

        #endregion

        #region Private

        private void BindWinLines()
        {
            // One WinLinesPM instance serves both its interfaces and its concrete type.
            Container.BindInterfacesAndSelfTo<WinLinesPM>()
                .AsSingle();

            // Resolving the delegate resolves the WinLinesPM singleton first, so callers reach
            // that one instance's method without holding a reference to it.
            Container.Bind<AbortWinLinesPresentation>()
                .FromResolveGetter<WinLinesPM>(pm => new AbortWinLinesPresentation(pm.Abort));

            Container.Bind<StartWinLines>()
                .FromResolveGetter<WinLinesPM>(pm => new StartWinLines(pm.StartWinLinesDelegate));
        }

        public void BindAnimateScatters()
        {
            Container.Bind<IAnimateScattersModel>().To<AnimateScattersModel>().AsSingle();
        }

        public void BindWinCountUp()
        {
            // Bound only to its interfaces, so the model is resolved as IWinCountUpModel, as
            // TotalWinsController does, and not by its concrete type.
            Container.BindInterfacesTo<WinCountUpModel>()
            .AsSingle();

            // The range-sound lists, clamped timing and abort flags are passed as explicit
            // arguments. NonLazy makes the container create the controller when it starts rather
            // than on first resolve.
            Container.Bind<WinCountUpController>()
                .ToSelf()
                .AsSingle()
                .WithArguments(winCountUpRangeSounds, freeSpinsWinCountUpRangeSounds, winCountUpTimeInSeconds, winCountUpTimeOffset,
                    baseGameAutomaticAbortSound, freeSpinsAutomaticAbortSound)
                .NonLazy();

            // Trigger and cancel both wrap methods of the same controller singleton.
            Container.Bind<TriggerWinCountUp>()
                .FromResolveGetter<WinCountUpController>(c => new TriggerWinCountUp(c.ExecuteWinCountUp));
            Container.Bind<CancelWinCountUp>()
                .FromResolveGetter<WinCountUpController>(c => new CancelWinCountUp(c.Abort));
        }

        public void BindTotalWins()
        {
            // One controller backs both delegates, which are qualified with their namespace where
            // they are bound.
            Container.Bind<TotalWinsController>()
                .ToSelf()
                .AsSingle();

            Container.Bind<TotalWins.SetTotalWins>()
                .FromResolveGetter<TotalWinsController>(c => new TotalWins.SetTotalWins(c.ExecuteSetTotalWins));

            Container.Bind<TotalWins.SetExtendedTotalWins>()
                .FromResolveGetter<TotalWinsController>(c => new TotalWins.SetExtendedTotalWins(c.ExecuteSetExtendedTotalWins));
        }

        #endregion
    }
}
