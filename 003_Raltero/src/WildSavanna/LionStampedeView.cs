/*
 * Plays the stampede requested through ILionStampedePM. On each request it places one to three
 * animals at the start point and moves them in a straight line to the end point with iTween. Each
 * animal is hidden when its tween ends, and completion is reported once all three are inactive.
 * The count sets how many animals run: 4 or more adds the first lioness, 6 or more adds the
 * second. Finish checks all three objects, so every animal must start inactive for completion to
 * be reported.
 */
using System;
using UnityEngine;
using Zenject;

namespace WildSavanna
{
    public class LionStampedeView : MonoBehaviour
    {
        [SerializeField] private Transform _startPoint;
        [SerializeField] private Transform _endPoint;

        [SerializeField] private LionView _lion;
        [SerializeField] private LionView _lionessA;
        [SerializeField] private LionView _lionessB;
        [SerializeField] private float _speed = 1f;
        
        private ILionStampedePM _lionStampedePM;
        

        /// <summary>
        /// Pairs a scene transform with an offset that is added to the spawn position, so each
        /// animal can stand apart while sharing one start point.
        /// </summary>
        [Serializable]
        private class LionView
        {
            [SerializeField] private Transform _lion;
            [SerializeField] private Vector3 _offset;

            public GameObject GameObject => _lion.gameObject;
            
            public void Spawn(Vector3 position)
            {
                _lion.transform.position = position + _offset;
            }
        }
        
        [Inject]
        public void Init(ILionStampedePM lionStampedePM)
        {
            _lionStampedePM = lionStampedePM;
            _lionStampedePM.StampedeRequested += OnStampedeRequested;
        }

        private void OnStampedeRequested(int count)
        {
            _lion.Spawn(_startPoint.position);
            _lion.GameObject.SetActive(true);
            // Because the tween uses "speed" rather than "time", its duration depends on the
            // start-to-end distance. When the tween ends, iTween calls HideLion on this object and
            // passes this LionView.
            iTween.MoveTo(_lion.GameObject, iTween.Hash(
                "position", _endPoint.position,
                "speed", _speed,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "HideLion",
                "oncompletetarget", gameObject,
                "oncompleteparams", _lion));

            // For example, a count of 5 runs the lion and lioness A; any count below 4, including
            // 0, runs the lion alone.
            if (count >= 4)
            {
                _lionessA.Spawn(_startPoint.position);
                _lionessA.GameObject.SetActive(true);
                iTween.MoveTo(_lionessA.GameObject, iTween.Hash(
                    "position", _endPoint.position,
                    "speed", _speed,
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "HideLion",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", _lionessA));
            }
            
            if (count >= 6)
            {
                _lionessB.Spawn(_startPoint.position);
                _lionessB.GameObject.SetActive(true);
                iTween.MoveTo(_lionessB.GameObject, iTween.Hash(
                    "position", _endPoint.position,
                    "speed", _speed,
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "HideLion",
                    "oncompletetarget", gameObject,
                    "oncompleteparams", _lionessB));
            }
        }

        /// <summary>
        /// Called by name from iTween when a tween completes, once per running animal.
        /// </summary>
        private void HideLion(LionView view)
        {
            view.GameObject.SetActive(false);
            Finish();
        }

        private void Finish()
        {
            // Completion fires only after the last active animal is hidden, so a stampede of three
            // animals still produces a single NotifyComplete call.
            if (_lionStampedePM != null && !_lion.GameObject.activeSelf && !_lionessA.GameObject.activeSelf && !_lionessB.GameObject.activeSelf)
            {
                _lionStampedePM.NotifyComplete();
            }
        }

        private void OnDestroy()
        {
            if (_lionStampedePM != null)
            {
                _lionStampedePM.StampedeRequested -= OnStampedeRequested;
            }
        }
    }
}
