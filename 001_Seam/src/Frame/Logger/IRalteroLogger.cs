namespace Frame.Logger
{
    /// <summary>
    /// Logging entry points. Debug and warning output depends on the applied level.
    /// </summary>
    public partial interface IRalteroLogger
    {
        /// <summary>
        /// Handled like LogDebug and filtered at DEBUG level.
        /// </summary>
        void AdsLog(string message, params object[] parameters);
        
        /// <summary>
        /// Dependent on the current logging setup. Debug messages may or may not be recorded.
        /// </summary>
        void LogDebug(string message, params object[] parameters);

        /// <summary>
        /// Dependent on the current logging setup. Warning messages may or may not be recorded.
        /// </summary>
        void LogWarning(string message, params object[] parameters);
        void LogWarning(string className, string methodName, string message, params object[] parameters);

        void LogError(string message, params object[] parameters);
        void LogError(string className, string methodName, string message, params object[] parameters);
    }
}
