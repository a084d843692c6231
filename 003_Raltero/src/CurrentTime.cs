using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// This class asynchronously syncs current time against a remote source.
/// With subsequent calls to CurrentTime.Now, device date is checked against a remote source stored date/time.
/// You can sync time against a remote source anytime you want to update it by calling CurrentTime.Sync
/// </summary>
///
public class CurrentTime : MonoBehaviour
{
    /// <summary>
    /// Seconds added to RealTime.TimeNow to get Unix time.
    /// </summary>
    private double timeDiffInSec = 0;
    public static CurrentTime Inst;
    public string devUrl = "https://staging.time-service.example/facebook/rest/api/liveOps/currenttime";
    public string prodUrl = "https://time-service.example/facebook/rest/api/liveOps/currenttime";
    public string url { get { return Debug.isDebugBuild ? devUrl : prodUrl; } }
    private readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public bool syncInProgress = false;
    private float timeOut = 15f;
    private bool isFirstTime = true;
    private bool isSynched = false;
    private bool everStartedSync = false;
    private static bool warnedSyncInstFail = false;
    private static int warnedNowInstFail = 0;
    private const int nowInstFailMaxWarnCount = 30;
    
    void Awake()
    {
        // The last instance to wake becomes Inst.
        Inst = this;
    }    
    
    void OnDestroy()
    {
        if (Inst == this)
            Inst = null;
    }

    void Start()
    {
        Sync(0);
    }
    
    /// <summary>
    /// Gets current UTC date/time
    /// </summary>
    /// <returns>Current UTC Date/Time</returns>
    /// 
    public static DateTime Now()
    {
        // Falls back to device UTC, warning at most 30 times.
        if (!Inst)
        {
            if (warnedNowInstFail < nowInstFailMaxWarnCount)
            {
                warnedNowInstFail++;
                Debug.LogWarning("CurrentTime doesn't exist! using device time...");
            }
            return DateTime.UtcNow;
        }
        else
        {
            return Inst.GetNow();
        }
    }

    public static bool IsSynched()
    {
        return Inst && Inst.isSynched;
    }

    private DateTime GetNow()
    {
        // Example: TimeNow 100 with an offset of 1,700,000,000 gives epoch plus 1,700,000,100
        // seconds.
        return epoch.AddSeconds(RealTime.TimeNow + timeDiffInSec);
    }
    
    /// <summary>
    /// Calls remote server asynchronously for current date/time, if time was already 
    /// obtain once, then it keeps the records for subsequent calls to CurrentTime.Now
    /// </summary>
    /// 
    public static void Sync(float delay = 0)
    {
        // Looks the instance up if Sync runs before Awake or after OnDestroy.
        if (!Inst)
            Inst = (CurrentTime)FindObjectOfType(typeof(CurrentTime));
        
        if (Inst)
        {
            Inst.StartCoroutine(Inst.DownloadData(delay));
        }
        else if (!warnedSyncInstFail)
        {
            warnedSyncInstFail = true;
            Debug.LogError("CurrentTime.Sync failed because no CurrentTime object exists");
        }
    }

    public static long CurrentSecond
    {
        get {
         	// Ticks are 100 ns, so dividing by 10,000,000 gives seconds and by 10,000 gives
         	// milliseconds. Both count from year 1, not the Unix epoch.
         	return CurrentTime.Now().Ticks / 10000000;
        }
    }    

    public static long CurrentMillisecond
    {
        get {
         	return CurrentTime.Now().Ticks / 10000;
        }
    }
    
    public void WaitForSync()
    {
        this.StartCoroutine(DoWaitForSync());
    }

    private IEnumerator DoWaitForSync()
    {
        // Waits until at least one sync has started and none is running.
        while (this.syncInProgress || !this.everStartedSync)
        {
            yield return null;
        }
    }
        
    /// <summary>
    /// Coroutine that attempt connection with a remote server
    /// </summary>
    /// <returns></returns>
    private IEnumerator DownloadData(float delay)
    {
        // Overlapping calls exit while a download is running.
        if (this.syncInProgress)
        {
            yield break;
        }

        // Before any server answer, the offset is seeded from the device clock so Now is usable at
        // once.
        if (this.isFirstTime)
        {
            double timeNow = (DateTime.UtcNow - epoch).TotalSeconds;
            this.timeDiffInSec = timeNow - RealTime.TimeNow;
        }

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
            
        // isSynched stays false while the request runs.
        this.isSynched = false;
        this.syncInProgress = true;
        this.everStartedSync = true;

        const int tryCount = 1;
        for (int i = 0; i < tryCount; i++)
        {
            // avoid cache
            var timeTicks = DateTime.Now.Ticks;
            // The tick count makes each URL unique so caches cannot return an old time.
            var urlWithTime = url + "?" + timeTicks;

            UnityWebRequest webRequest;
            try
            {
                webRequest = UnityWebRequest.Get(urlWithTime);
            }
            catch
            {
                break;
            }

            if (webRequest == null)
            {
                break;
            }

            bool isTimedOut = false;
            float startTime = Time.time;
            webRequest.SendWebRequest();

            // Polled once per frame. The 15 second limit is measured in scaled game time.
            while (!(webRequest.isDone || webRequest.error != null))
            {
                yield return null;
                if (Time.time - startTime > timeOut)
                {
                    isTimedOut = true;
                    break;
                }
            }
            
            if (isTimedOut || webRequest.error != null)
            {
                // Can't sync, don't bother to try more
                break;
            }
            else
            {
                // The server time is read from the "time" field of the signed response.
                double time = Signature.LegacyVerify<double>(webRequest.downloadHandler.text, 0d, "signature", "time");
                // Offset is server Unix seconds minus the local clock reading.
                this.timeDiffInSec = time - RealTime.TimeNow;
                this.isSynched = true;
                continue;
            }
        }

        if (!this.isSynched && Application.internetReachability != NetworkReachability.NotReachable)
        {
            this.isSynched = true; //or this will never be true...
        }

        // From now on, later syncs no longer reseed the offset from the device clock, whether or
        // not this one succeeded.
        this.isFirstTime = false;
        this.syncInProgress = false;
    }
}
