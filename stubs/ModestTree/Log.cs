// Stand-in for ModestTree (Zenject's helper library): Log, writing to the Unity console.
namespace ModestTree
{
    public static class Log
    {
        public static void Info(string message, params object[] args)
        {
            UnityEngine.Debug.Log(Format(message, args));
        }

        public static void Warn(string message, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(message, args));
        }

        public static void Error(string message, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(message, args));
        }

        private static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(message, args);
        }
    }
}
