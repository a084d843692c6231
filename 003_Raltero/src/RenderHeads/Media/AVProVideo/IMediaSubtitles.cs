/*
 * Loads SRT subtitle text, reporting success, and exposes the current subtitle's index and text.
 */
namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaSubtitles
    {
        bool LoadSubtitlesSRT(string data);
        int GetSubtitleIndex();
        string GetSubtitleText();
    }
}
