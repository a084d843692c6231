/*
 * On each enable, asks the fanfare logic whether this payline should celebrate. If so, it runs a
 * particle tracer along the line's points and spawns a coin burst at the line's end. Points come
 * from the ShowVectorPaylines on the same object, which Awake looks up. A tracer is stopped by a
 * delayed StopTracer, or earlier by Deactivate.
 */
using Raltero.Slots.SPK_Classic777;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.SPK_Classic777
{
    public class ShowTracerPayline : MonoBehaviour
	{
        public GameObject _TracePrefab;
        public GameObject _CoinPrefab;
        public float _TraceTime = 2.0f;
        public Vector2 _CoinOffset;
        ShowVectorPaylines showVectorPayline;
        GameObject tracerObject;
        Vector3[] tracerPath;
        bool isTracerRunning;
		[Inject]
		IClassic777FanFare showFanFare;

        void Awake ()
        {
            showVectorPayline = GetComponent<ShowVectorPaylines>();

            if(showVectorPayline == null)
            {
                UnityEngine.Debug.LogError("Vector Payline not setup");
            }
        }

		void OnEnable()
		{
			// The path is copied only on the first enable, so later edits to the payline's points
			// are not picked up.
			if (tracerPath == null)
			{
				SetPath ();
			}

            float value=0;
			if (showFanFare.ShouldShowFaneFare(showVectorPayline.lineNumber,ref value))
			{
                RunTracer(_TraceTime);
                ShowCoins(value);
				
			}
		}

		void SetPath()
		{
			Vector3[] result = new Vector3[showVectorPayline.lines.Length];
			
			for (int i = 0; i < showVectorPayline.lines.Length; i++)
			{
				result[i] = showVectorPayline.lines[i];
			}
			
			tracerPath = result;
		}

		public void RunTracer(float time)
		{
			if (_TracePrefab == null)
			{
                return;
			}

            tracerObject = Instantiate(_TracePrefab);

			if (tracerPath == null || isTracerRunning)
			{
				Destroy(tracerObject);
				return;
			}

            isTracerRunning = true;
			tracerObject.transform.parent =	transform;
			// The move gets 0.3 s less than the stop delay, so the default 2 s gives 1.7 s of
			// motion.
			iTweenExt.LinearPathMove (tracerObject, tracerPath, time - 0.3f, true);
			Invoke ("StopTracer", time);
		}

        void StopTracer()
		{
			if (tracerObject != null)
			{
				tracerObject.GetComponent<ParticleSystem>().Stop();
				Destroy(tracerObject, 1.0f);
			}
            isTracerRunning = false;
            tracerObject = null;
		}

		public void ShowCoins(float coinMagnitude)
		{
			if (_CoinPrefab == null)
			{
                return;
			}

            GameObject coinObject = Instantiate(_CoinPrefab);
            var emission = coinObject.GetComponent<ParticleSystem>().emission;
            // The rate is the coin amount rounded down, so 11.6 from the fanfare logic gives 11.
            emission.rate = new ParticleSystem.MinMaxCurve(Mathf.Floor(coinMagnitude));
            // With no parent, localPosition is a world position: the last path point plus
            // _CoinOffset, at z 0.001.
            coinObject.transform.parent = null;
            coinObject.transform.localPosition = new Vector3(
                showVectorPayline.lines[showVectorPayline.lines.Length - 1].x + _CoinOffset.x,
                showVectorPayline.lines[showVectorPayline.lines.Length - 1].y + _CoinOffset.y, 0.001f);
		}

        public void Deactivate()
        {
            if(isTracerRunning)
            {
                // Cancels the pending stop so it cannot run again after the immediate one.
                CancelInvoke("StopTracer");
                StopTracer();
            }

            gameObject.SetActive(false);
        }
    }
}
