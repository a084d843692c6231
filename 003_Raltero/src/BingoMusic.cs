/*
 * Switches the bingo music among three track objects in response to bingo events. The setup, start
 * and results events each deactivate all three tracks, then activate and play one and remember it
 * in curMusic. A pause event pauses or resumes whichever track is current. Listeners are
 * registered in Awake, and Start schedules a check 0.1 s later that plays the setup music if no
 * event has picked a track by then.
 */
using Games.CalneVel;
using UnityEngine;
using Zenject;

public class BingoMusic: MonoBehaviour, IBingoEventListener
{
	public GameObject setupMusic;
	public GameObject playMusic;
	public GameObject resultsMusic;

	GameObject curMusic;
	bool paused = false;

	void Awake()
	{
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoPauseMusicEvent");
	}

	void Start()
	{
        Invoke("CheckMusic", 0.1f);
	}

    void CheckMusic()
    {
    	if (curMusic == null)
    	{
    		HandleEvent(new BingoGameSetupEvent());
    	}
    }

	#region IBingoEventListener implementation
	
	public bool CleanupListeners ()
	{
		return true;
	}
	
	public bool HandleEvent (IBingoEvent evt)
	{
		if (evt.GetType() == typeof(BingoGameSetupEvent))
		{
			// A repeated setup event is ignored so the setup track is not restarted from the
			// beginning.
			if (curMusic == setupMusic)
			{
				return false;
			}
			StopAll();
			setupMusic.SetActive(true);
			setupMusic.GetComponent<AudioSource>().Play();
			curMusic = setupMusic;
			paused = false;
		}
		else if (evt.GetType() == typeof(BingoGameStartEvent))
		{
			StopAll();
			playMusic.SetActive(true);
			playMusic.GetComponent<AudioSource>().Play();
			curMusic = playMusic;
			paused = false;
		}
		else if (evt.GetType() == typeof(BingoGameResultsEvent))
		{
			StopAll();
			resultsMusic.SetActive(true);
			resultsMusic.GetComponent<AudioSource>().Play();
			curMusic = resultsMusic;
			paused = false;
		}
		else if (evt.GetType() == typeof(BingoPauseMusicEvent))
		{
			// Pause true always pauses the current track; pause false only resumes if this class
			// did the pausing, so an unpause arriving with nothing paused does not restart a
			// track.
			if (((BingoPauseMusicEvent)evt).Pause)
			{
				paused = true;
				curMusic.GetComponent<AudioSource>().Pause();
			}
			else if (paused)
			{
				paused = false;
				curMusic.GetComponent<AudioSource>().Play();
			}
		}
		
		// Every branch returns false, including events this listener does not handle.
		return false;
	}
	#endregion

	void OnDestroy()
	{
	}


	/// <summary>
	/// Deactivating a track's GameObject also stops its AudioSource, so a later Play starts that
	/// track from the beginning.
	/// </summary>
	void StopAll()
	{
		setupMusic.SetActive(false);
		playMusic.SetActive(false);
		resultsMusic.SetActive(false);
	}
}
