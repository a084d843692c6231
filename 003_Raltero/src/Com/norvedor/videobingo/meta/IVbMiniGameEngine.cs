namespace com.norvedor.videobingo.meta
{
    /// <summary>
    /// Marks a mini-game engine config that VbEngineConfig can carry and parse.
    /// </summary>
    public interface IVbMiniGameEngine
    {
    }
}
