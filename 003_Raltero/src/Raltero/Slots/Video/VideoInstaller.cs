/*
 * VideoInstaller copies its inspector fields into a VideoConfigVO and installs
 * VideoNormalInstaller with it. That installer binds the path service and the player service.
 */
using Zenject;

namespace Raltero.Slots.Video
{
    public class VideoInstaller : MonoInstaller
    {
        public string[] VideoFiles;
        public VideoPlayer VideoPlayer;

        public override void InstallBindings()
        {
            Container.Install<VideoNormalInstaller>(new VideoConfigVO(VideoFiles, VideoPlayer));
        }
    }

    public class VideoNormalInstaller : Installer
    {
        public string[] VideoFiles;
        public VideoPlayer VideoPlayer;

        public VideoNormalInstaller(VideoConfigVO videoConfigVo)
        {
            VideoFiles = videoConfigVo.VideoFiles;
            VideoPlayer = videoConfigVo.VideoPlayer;
        }

        public override void InstallBindings()
        {
            // WithArguments supplies the file names to the string[] parameter of VideoPathService;
            // its folder resolver comes from the container.
            Container.Bind<IVideoPathService>().To<VideoPathService>().AsSingle().WithArguments(VideoFiles);
            Container.Bind<IVideoPlayerService>().FromInstance(VideoPlayer);
        }
    }
}
