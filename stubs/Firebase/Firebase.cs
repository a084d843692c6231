// Stand-in for Firebase (Firebase Unity SDK): FirebaseApp dependency check and Crashlytics, kept in memory (nothing is uploaded).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public sealed class FirebaseApp
    {
        private static FirebaseApp _defaultInstance;

        private FirebaseApp() { }

        /// <summary>The default app, created on first use.</summary>
        public static FirebaseApp DefaultInstance => _defaultInstance ?? (_defaultInstance = new FirebaseApp());

        /// <summary>This stand-in carries everything it needs, so the check completes at once as Available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Crashlytics
{
    /// <summary>The crash report being built: log lines, handled exceptions, user id and custom keys.</summary>
    public static class Crashlytics
    {
        private static readonly object Gate = new object();

        public static List<string> LogLines { get; } = new List<string>();
        public static List<Exception> LoggedExceptions { get; } = new List<Exception>();
        public static Dictionary<string, string> CustomKeys { get; } = new Dictionary<string, string>();
        public static string UserId { get; private set; }

        public static void Log(string message)
        {
            lock (Gate) LogLines.Add(message);
        }

        public static void LogException(Exception exception)
        {
            lock (Gate) LoggedExceptions.Add(exception);
            System.Console.WriteLine($"[crashlytics] handled exception: {exception.GetType().Name}: {exception.Message}\n        {exception.StackTrace?.Split('\n')[0].Trim()}");
        }

        public static void SetUserId(string identifier)
        {
            lock (Gate) UserId = identifier;
        }

        public static void SetCustomKey(string key, string value)
        {
            lock (Gate) CustomKeys[key] = value;
        }
    }
}
