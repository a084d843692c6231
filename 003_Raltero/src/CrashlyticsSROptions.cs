/*
 * Registers a debug-menu option container whose buttons deliberately crash the app or send test
 * data to Firebase Crashlytics, so crash reporting can be checked on a device. The shared static
 * instance is added to the SR debugger when the runtime loads. Each button's Sort value fixes its
 * place in the Crashlytics category.
 */
using System.ComponentModel;
using Frame.Debugger;
using UnityEngine;
using Firebase.Crashlytics;
using System;
using UnityEngine.Diagnostics;


public class CrashlyticsSROptions : SROptions 
{
    private static readonly CrashlyticsSROptions instance = new CrashlyticsSROptions();

    /// <summary>
    /// Unity calls this after the first scene loads, with no component needed, and it hands the
    /// shared instance to the debugger.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    private static void RegisterOptions()
    {
        SRDebug.Instance.AddOptionContainer(instance);
    }

	[Category("Crashlytics")]
	[DisplayName("Crash (Abort)")]
    [Sort(0)]
	public void TriggerCrashAbort()
	{
		// Unity's ForceCrash takes the process down in the chosen way. The four crash buttons
		// differ only in the crash category, so Crashlytics receives different kinds of native
		// crash.
		Utils.ForceCrash(ForcedCrashCategory.Abort);
	}

	[Category("Crashlytics")]
	[DisplayName("Crash (AV)")]
    [Sort(1)]
	public void TriggerCrashAccessViolation()
	{
		Utils.ForceCrash(ForcedCrashCategory.AccessViolation);
	}

	[Category("Crashlytics")]
	[DisplayName("Crash (FE)")]
    [Sort(2)]
	public void TriggerCrashFatalError()
	{
		Utils.ForceCrash(ForcedCrashCategory.FatalError);
	}

	[Category("Crashlytics")]
	[DisplayName("Crash (PVF)")]
    [Sort(3)]
	public void TriggerCrashPureVirtualFunction()
	{
		Utils.ForceCrash(ForcedCrashCategory.PureVirtualFunction);
	}

	[Category("Crashlytics")]
	[DisplayName("Crash on Android")]
    [Sort(4)]
    public void CrashOnAndroid()
	{
        //Inspired by:
        //https://firebase.google.com/docs/crashlytics/test-implementation?platform=android
        
        //Create a new Exception object in Android
        var alertDialogBuilder = new AndroidJavaObject("java.lang.String", "This is a test crash, ignore.");

        // The Java String built above becomes the exception's message.
        var exception_obj = new AndroidJavaObject("java.lang.Exception", alertDialogBuilder);

        //Get the current thread and call its uncaughtException(Thread t, Throwable e) method...
        //thus creating a new Firebase report
        AndroidJavaClass activityClass = new AndroidJavaClass("android.os.Looper");
        // The main looper's thread is the Android main thread, and its handler is used below.
        var mainThread = activityClass.CallStatic<AndroidJavaObject>("getMainLooper").Call<AndroidJavaObject>("getThread");

        // Calling the handler directly makes the exception look uncaught on the main thread, even
        // though nothing is actually thrown here.
        mainThread.Call<AndroidJavaObject>("getUncaughtExceptionHandler").Call("uncaughtException", mainThread, exception_obj);
    }

    [Category("Crashlytics")]
    [DisplayName("Send Log")]
    [Sort(5)]
    public void Log()
	{
        // Log only adds a breadcrumb line to the next report, while LogException below records a
        // non-fatal exception. Neither call stops the app.
        Crashlytics.Log("LOG MESSAGE SENT FROM THE SR DEBUGGER");
    }

    [Category("Crashlytics")]
    [DisplayName("Send Exception")]
    [Sort(6)]
    public void TriggerException()
	{
        Crashlytics.LogException(new Exception("MANUAL EXCEPTION TRIGGERED ON THE SR DEBUGGER"));
    }

}
