namespace com.norvedor.videobingo
{
    /// <summary>
    /// Why the meta-game opens by itself; passed as GameOverDataVO.type.
    /// </summary>
    public enum HomeAlertType
    {
        TLCAutoOpenMetaGame
    }
}
