/*
 * Zenject installer for the meta game. It binds the meta-game signals as shared single instances,
 * ties two signals to commands, and binds the inspector-assigned initialiser and binder into its
 * own container. The dialog manager goes into the parent container instead, and UninstallBindings
 * removes it again. metaGameBinder also receives the container to add bindings of its own; the
 * model, service and execution-order hooks add nothing.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;
using Zenject;
using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{
    public class MetaGameInstaller : VBMonoInstaller<CommonGameInstaller>
    {

        /// <summary>
        /// Inspector-assigned scene objects; they are bound FromInstance, so these exact objects
        /// are injected and none are created.
        /// </summary>
        [SerializeField] private MetaGameInitialiser metaGameInitialiser;
        [SerializeField]private DialogManager dialogManager;
        [SerializeField] private MetaGameBinder metaGameBinder;
        protected override void PreBindings()
        {
            base.PreBindings();
        }

        protected override void InstallModels()
        {
            
        }
        
        protected override void InstallServices()
        {
    
        }

        protected override void InstallSignals()
        {
            // AsSingle means every injection point shares one instance of each signal type.
            Container.Bind<LoadMetaGameDataSignal>().AsSingle();
            Container.Bind<ProcessMetaSpinResult>().AsSingle();
            Container.Bind<OnMetaGameCompleted>().AsSingle();
            Container.Bind<OnClickSignal>().AsSingle();
            Container.Bind<ShowCompletionPopup>().AsSingle();
            Container.Bind<EnableUIInteraction>().AsSingle();
            Container.Bind<CollectionUnlocked>().AsSingle();
            Container.Bind<UpdateUnlockedCollectionStatus>().AsSingle();

        }
        protected override void InstallCommands()
        {
            Container.BindSignalToCommand<CheckMilestoneCompleteSignal, CheckMileStoneCompleteCommand, bool>();
            Container.BindSignalToCommand<ShowCollectionsPanel, ShowDialogCommand, IDialogVO, IDialog>();
        }

        protected override void InstallMonobehaviours()
        {
            // Exposes each object under its own type and every interface it implements, within
            // this container only.
            Container.BindInterfacesAndSelfTo<MetaGameInitialiser>().FromInstance(metaGameInitialiser).AsSingle();
            Container.BindInterfacesAndSelfTo<MetaGameBinder>().FromInstance(metaGameBinder).AsSingle();

            // Bound in the parent container so resolution reaches beyond this one;
            // UninstallBindings must undo it.
            this.ParentContainer.BindInterfacesAndSelfTo<DialogManager>().FromInstance (dialogManager);
        }

        protected override void InstallOtherBindings()
        {
            // Hands this container to metaGameBinder so it can add bindings of its own.
            this.metaGameBinder.InstallBindings(Container);
        }

        protected override void BindExecutionOrder()
        {
            
        }

        protected override void UninstallBindings()
        {
            // Undoes the parent binding before the base teardown; without it the parent would keep
            // resolving this installer's DialogManager after uninstall.
            ParentContainer.Unbind<DialogManager>();
            base.UninstallBindings();
        }
    }
}
