/*
 * Drives one rocket's on-screen animation. Show starts the rocket animator with the rocket's
 * height and direction. When the spin state exits, the frame animator is turned on, and when the
 * frame state exits, Completed is raised. On injection the view marks the shared presenter as busy
 * and listens for fade requests, answering one by reporting the fade done and destroying its
 * GameObject.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Functional;
using UnityEngine;
using Raltero.Slots.GameFeatures.Rocket.Data;
using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using Zenject;
using Raltero.Slots.WinPresentation.Core.Model;
using Raltero.Slots.ProbabilityHit.Model;
using Raltero.Slots.Animation;
using Random = UnityEngine.Random;

namespace Raltero.Slots.GameFeatures.Rocket.View
{
    public class RocketView : MonoBehaviour
    {
        public Animator FrameAnimator;
        public Animator RocketAnimator;
        public Animator RocketStarterAnimator;
        private RocketInfoVO _rocketInfoVo;
        private IRocketPM _rocketPm;
        public List<RocketWildTile> rocketWildTiles;

        public event Action Completed;

        [Inject]
        public void Init(
            IRocketPM rocketPm
            )
        {
            _rocketPm = rocketPm;

            // Marking progress here makes a later RequestFade go through OnFadeRocketRequested
            // instead of completing at once.
            _rocketPm.NotifyRocketInProgress();
            _rocketPm.FadeRocketRequested += OnFadeRocketRequested;
        }

        private void Start()
        {
            // GetBehaviour returns the first behaviour of that type on the animator's controller,
            // so both marker behaviours must be present there.
            RocketStarterAnimator.GetBehaviour<RocketFrameCompletedMechanimEvent>().OnStateExited += OnRocketFrameComplete;
            RocketStarterAnimator.GetBehaviour<RocketSpinCompletedMechanimEvent>().OnStateExited += OnSpinComplete;
        }


        private void OnFadeRocketRequested()
        {
            // Reporting before Destroy lets the presenter clear its flag and raise
            // RocketFadeCompleted while this object still exists.
            _rocketPm.NotifyFadeCompleted();

            _rocketPm.FadeRocketRequested -= OnFadeRocketRequested;
            Destroy(gameObject);
        }

        private void OnSpinComplete(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            // Directions above 4 are mirrored. For example, Direction 6 gives Reversed 1 and Angle
            // |6 - 8| = 2, while Direction 3 gives Reversed 0 and Angle 3. This step needs Show to
            // have stored _rocketInfoVo first.
            var isReversed = _rocketInfoVo.Direction > 4 ? 1 : 0;
            var anglePicture = _rocketInfoVo.Direction > 4 ? Math.Abs(_rocketInfoVo.Direction - 8) : _rocketInfoVo.Direction;

            FrameAnimator.gameObject.SetActive(true);

            FrameAnimator.SetInteger("Vertical", _rocketInfoVo.RocketY);
            FrameAnimator.SetInteger("Angle", anglePicture);
            FrameAnimator.SetInteger("Reversed", isReversed);

        }

        public void Show(RocketInfoVO rocketData)
        {
            _rocketInfoVo = rocketData;

            RocketAnimator.gameObject.SetActive(true);


            // The rocket animator takes height and direction as floats, unlike the integer
            // parameters of the frame animator.
            RocketAnimator.SetFloat("Vertical", rocketData.RocketY);
            RocketAnimator.SetFloat("RocketRotate", rocketData.Direction);
        }

        private void OnRocketFrameComplete(Animator animator, AnimatorStateInfo stateinfo, int layerindex)
        {
            Completed.Invoke();
        }

        public List<RocketWildTile> GetRocketWildTiles()
        {
            return rocketWildTiles;
        }
    }
    [Serializable]
    public class RocketWildTile
    {
        public Vector2 coord;
        public LinkedTileView TileView;
    }
}
