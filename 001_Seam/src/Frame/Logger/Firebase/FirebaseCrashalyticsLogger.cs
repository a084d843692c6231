/*
 * Forwards analytics calls to Firebase Crashlytics once Firebase's dependency check reports it
 * available. The constructor starts the asynchronous check, and its continuation stores the
 * default app in a static field shared by all instances. Every method that reaches Crashlytics
 * first returns if that field is still null, so calls made before the check succeeds, or after it
 * fails, are dropped. User-flow events become plain text log lines, and flow values become custom
 * keys.
 */
using Firebase;
using Firebase.Crashlytics;
using System;
using UnityEngine;

namespace Frame.Logger.Firebase
{
    public class FirebaseCrashalyticsLogger : IRalteroAppAnalyticsLogger
    {
        private static FirebaseApp _app;

        public FirebaseCrashalyticsLogger()
        {
            // The continuation reads task.Result, so it runs only after the check has finished;
            // any status other than Available just logs an error and leaves _app null.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
                var dependencyStatus = task.Result;
                if (dependencyStatus == DependencyStatus.Available) {
                    _app = FirebaseApp.DefaultInstance;
                    Debug.LogWarning("FIREBASE UP!");
                } else {
                    Debug.LogError(String.Format(
                        "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                }
            });
        }

        private static void Log(string message)
        {
            if (_app == null) return;

            Crashlytics.Log(message);
        }

        public void LeaveBreadcrumb(string message)
        {
            // The text gets a "Breadcrumb: " prefix, so "Login" is logged as "Breadcrumb: Login".
            Log("Breadcrumb: " + message);
        }

        public void LogHandledException(Exception exception)
        {
            if (_app == null) return;

            Crashlytics.LogException(exception);
        }

        public void SetUserName(string username)
        {
            if (_app == null) return;

            Crashlytics.SetUserId(username);
        }

        public void BeginUserFlow(string userFlowName)
        {
            Log("Begin user flow " + userFlowName);
        }

        public void EndUserFlow(string userFlowName)
        {
            Log("End user flow " + userFlowName);
        }

        public void FailUserFlow(string userFlowName)
        {
            Log("Fail user flow " + userFlowName);
        }

        public void CancelUserFlow(string userFlowName)
        {
            Log("Cancel user flow " + userFlowName);
        }

        public void SetUserFlowValue(string userFlowName, int value)
        {
            if (_app == null) return;

            // Stored as a string custom key named after the flow; setting the same name again
            // replaces the earlier value.
            Crashlytics.SetCustomKey(userFlowName, value.ToString());
        }

        public int GetUserFlowValue(string userFlowName)
        {
            return 0;
        }
    }
}
