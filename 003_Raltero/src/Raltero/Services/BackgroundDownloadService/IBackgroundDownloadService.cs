// Download UiPPE assets imperceptibly to the player to maximimze performance of Shop service
namespace Raltero.Services.BackgroundDownloadService {
  /// <summary>
  /// Start, Restart and Stop control one background download job.
  /// </summary>
  public interface IBackgroundDownloadService {
    void Start();
    void Restart();
    void Stop();
  }
}
