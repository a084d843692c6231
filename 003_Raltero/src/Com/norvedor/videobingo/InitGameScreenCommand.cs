using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Runs once a screen prefab is in the scene: the main game reads its tutorial config for the
    /// device, then the loaded screen is initialised.
    /// </summary>
    public class InitGameScreenCommand : VBCommand
    {
        [Inject] public ENUM_SCREEN_TYPE screenType { get; set; }
        [Inject] public FTUEDataModel ftueModel { get; set; }
        [Inject] public InitLoadedScreen initLoadedScreen { get; set; }

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb("[InitGameScreenCommand]: " + screenType);
            if (screenType == ENUM_SCREEN_TYPE.MAIN_GAME)
            {
                var ftueConfig = ReferenceCache.instance.gameObjectRefs.GetFtueConfig(ConfigModel.DeviceType);
                if (ftueConfig != null && !string.IsNullOrEmpty(ftueConfig.text))
                {
                    ftueModel.LoadDataFromString(ftueConfig.text);
                }
            }
            initLoadedScreen.Dispatch();
        }
    }
}
