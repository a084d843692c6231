/*
 * Drives a lobby character's Animator from Start according to its serialized type. An Idle
 * character is pushed straight into a looping play animation, while a Walker moves to its next
 * path point each time a state machine behaviour reports that a state's animation ended. Either
 * type, if its controller has a RandomTrigger behaviour, listens for the trigger that behaviour
 * picks, and a pick whose name contains "Win" plays the chips particles and sound together.
 */
using Frame.Animation;
using Raltero.Modules.Utility;
using UnityEngine;

namespace Raltero.Modules.Characters
{
    public class LobbyCharacterController : MonoBehaviour
    {
        private static readonly int Play = Animator.StringToHash("Play");

        private enum Type
        {
            Idle,
            Walker
        }

        [SerializeField] private Type _type;

        [SerializeField] private Animator _animator;

        [SerializeField] private ParticleSystem _chipsParticles;
        
        [SerializeField] private AudioSource _chipsSfx;

        [SerializeField] private LinearPathController _linearPathController;
        
        private NotifyOnStateAnimEnd _idleState;

        private RandomTrigger _playingState;
        
        private static readonly int KeepPlaying = Animator.StringToHash("KeepPlaying");
        
        private void Start()
        {
            if (_type == Type.Idle)
            {
                _animator.SetTrigger(Play);
                _animator.SetBool(KeepPlaying, true);
            }
            else
            {
                _idleState = _animator.GetBehaviour<NotifyOnStateAnimEnd>();
                _idleState.StateAnimEnd += MoveToNextPathPoint;
            }
            _playingState = _animator.GetBehaviour<RandomTrigger>();
            // GetBehaviour returns null when the controller has no RandomTrigger, so such
            // characters never play the chips effects.
            if (_playingState != null)
            {
                _playingState.ChoiceTriggered += OnChoiceTriggered;
            }
        }
        
        private void MoveToNextPathPoint()
        {
            _linearPathController.GoToNextPoint();
        }

        private void OnChoiceTriggered(string triggerName)
        {
            // Contains is an ordinal, case-sensitive match, so "BigWin" counts but "win" does not.
            if (triggerName.Contains("Win"))
            {
                TriggerChipsFx();
            }
        }

        private void TriggerChipsFx()
        {
            _chipsParticles.Play();
            _chipsSfx.Play();
        }
    }
}
