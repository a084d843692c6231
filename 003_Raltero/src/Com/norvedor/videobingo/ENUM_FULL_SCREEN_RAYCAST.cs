namespace com.norvedor.videobingo
{
    /// <summary>
    /// States and triggers of the full-screen raycast blocker; FullScreenRaycastBlockerPresenterVB
    /// names them in its StateMachine alias and uses no value of them.
    /// </summary>
    public enum ENUM_FULL_SCREEN_RAYCAST_STATE
    {
    }

    public enum ENUM_FULL_SCREEN_RAYCAST_TRIGGER
    {
    }
}
