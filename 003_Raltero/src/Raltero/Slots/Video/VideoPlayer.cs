/*
 * Video playback service. Calls to PlayVideo with callbacks are ignored while IsPlaying. On
 * platforms other than iPhone, Android or the editor, both callbacks fire at once. Otherwise the
 * callbacks are stored, the name is resolved to a path, and the media player prefab is
 * instantiated under this object. If no path is found, the stored callbacks fire immediately. Each
 * stored callback is cleared after it is invoked, so it fires at most once.
 */
using UnityEngine;
using System.Collections;
using System;
using Zenject;
using UnityEngine.Video;

namespace Raltero.Slots.Video
{
	public class VideoPlayer : MonoBehaviour, IVideoPlayerService
	{
		public GameObject MediaPlayerPrefab;
		public VideoBlackBarView blackBars;

		public int PlaybackTargetFramerate = 25;
		int targetFramerateSnapshot;
		GameObject MediaPlayerInstance;

		IVideoPathService videoPathService;

		MeshRenderer videoRenderer;
		Action OnVideoReadyToPlay;
		Action OnVideoCompleted;


		public event Action VideoFirstFrameReady;
		public event Action VideoCompleted;

		public bool IsPlaying { get; private set; }



		[Inject]
		void Init(IVideoPathService videoPathService)
		{
			this.videoPathService = videoPathService;
		}

		void InstantiateMediaPlayer ()
		{
			MediaPlayerInstance = Instantiate(MediaPlayerPrefab) as GameObject;
			MediaPlayerInstance.transform.parent = transform;
		}

        void OnPlayerReady()
        {
            // Saves the current target frame rate so that OnVideoEnd can restore it after playback
            // at PlaybackTargetFramerate.
            targetFramerateSnapshot = Application.targetFrameRate;
            Application.targetFrameRate = PlaybackTargetFramerate;
        }

        public void PlayVideo(string videoName, Action OnVideoReadyToPlay, Action OnVideoCompleted)
        {
            if (IsPlaying)
            {
                return;
            }

            if (!IsValidPlatform())
            {
                // These callbacks are invoked without a null check, so both must be non-null.
                OnVideoReadyToPlay();
                OnVideoCompleted();
                return;
            }

            this.OnVideoReadyToPlay = OnVideoReadyToPlay;
            this.OnVideoCompleted = OnVideoCompleted;

            PlayVideo(videoName);
        }

		/// <summary>
		/// When called directly, this uses whatever callbacks are still stored from an earlier
		/// call.
		/// </summary>
		public void PlayVideo (string videoName)
		{
			string videoPath;
			if (!videoPathService.TryGetVideoPath(videoName, out videoPath))
			{
                if(OnVideoReadyToPlay != null) { OnVideoReadyToPlay(); OnVideoReadyToPlay = null; }
                if(OnVideoCompleted != null) { OnVideoCompleted(); OnVideoCompleted = null; }
                return;
			}

			InstantiateMediaPlayer();
        }

		void OnVideoEnd()
		{
			// IsPlaying is cleared at once, but the instance is destroyed two frames later by the
			// coroutine.
			StartCoroutine(DestroyVideoInstance());
			IsPlaying = false;
            if (OnVideoCompleted != null) { OnVideoCompleted(); OnVideoCompleted = null; }
            // The frame rate is restored after the completion callback runs, and only then is the
            // VideoCompleted event raised.
            Application.targetFrameRate = targetFramerateSnapshot;
            if (VideoCompleted != null) VideoCompleted ();
		}

		IEnumerator DestroyVideoInstance ()
		{
			// Captures the current instance so that a player created during the wait is not the
			// one destroyed.
			GameObject instance = MediaPlayerInstance;
			if (blackBars != null)
			{
				blackBars.Hide();
			}

			yield return null;
			yield return null; //otherwise we could get a black frame
			Destroy (instance);
		}

		void OnVideoFirstFrameReady ()
		{
			videoRenderer.enabled = true;
			// The ready callback runs before the VideoFirstFrameReady event is raised.
			if(OnVideoReadyToPlay != null) { OnVideoReadyToPlay(); OnVideoReadyToPlay = null; }

            if (VideoFirstFrameReady != null)
            {
                VideoFirstFrameReady();
            }
        }

        bool IsValidPlatform()
        {
            return (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android ||
                Application.isEditor);
        }
	}
}
