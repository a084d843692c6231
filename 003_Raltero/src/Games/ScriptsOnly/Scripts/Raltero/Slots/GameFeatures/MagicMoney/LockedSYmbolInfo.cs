namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    /// <summary>
    /// One locked symbol reported by the server: grid cell (x = reel, y = row), its coin prize and
    /// its jackpot name ("NONE" when it is not a jackpot coin). A struct, so callers fill the
    /// fields one by one.
    /// </summary>
    public struct LockedSYmbolInfo
    {
        public int x;
        public int y;
        public long prize;
        public string jp;
    }
}
