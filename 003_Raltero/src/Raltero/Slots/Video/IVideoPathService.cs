/*
 * Try-style lookup returning whether a path exists for videoName, handed back through videoPath.
 */
namespace Raltero.Slots.Video {
    public interface IVideoPathService {
        bool TryGetVideoPath(string videoName, out string videoPath);
    }
}
