namespace com.norvedor.videobingo
{
    /// <summary>
    /// How a round ended, as the int GameOverDataVO.type carries it: PlayGameOverAnimCommand reports
    /// 1 as "timeout", 2 as "continue" and any other value as "menu".
    /// </summary>
    public static class GameOverExitType
    {
        public const int TIME_OUT = 1;
        public const int PLAY_AGAIN = 2;
        public const int MENU = 3;
    }
}
