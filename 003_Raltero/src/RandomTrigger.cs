/*
 * Animator state behaviour that fires one weighted-random trigger after a random wait each time
 * its state is entered. In Awake the weights become consecutive ranges. On entry a wait time is
 * drawn. Each update adds deltaTime until that wait is passed, then picks a range with one random
 * number, sets its trigger, and reports the name through ChoiceTriggered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class RandomTrigger : StateMachineBehaviour
{
    [SerializeField] private float _minimumWaitTime;
    [SerializeField] private float _maximumWaitTime;

    [SerializeField] private StateSelector[] _stateSelectors;
    private float _time;
    private float _targetTime;
    private bool _enableTimer = false;

    /// <summary>
    /// Invoked after the trigger has already been set on the animator.
    /// </summary>
    public Action<string> ChoiceTriggered;
    
    readonly List<StateSelectionRange> targetStates = new List<StateSelectionRange>();

    private float _maxProbability;
    
    [Serializable]
    public class StateSelector
    {
        [Range(0f, float.PositiveInfinity)]
        public float probability;
        public string triggerName;
    }

    class StateSelectionRange{
     
        public float minimumRange;
        public float maximumRange;
        public string triggerName;
    }

    /// <summary>
    /// Builds cumulative ranges. For example, probabilities 1 and 3 give [0, 1) and [1, 4) with a
    /// total of 4, so the second trigger is chosen three times as often.
    /// </summary>
    private void Awake()
    {
        foreach (var selector in _stateSelectors)
        {
            var previousMaxProbability = _maxProbability;
            _maxProbability += selector.probability;
            targetStates.Add(new StateSelectionRange()
            {
                minimumRange = previousMaxProbability,
                maximumRange = _maxProbability, 
                triggerName = selector.triggerName
            });
        }
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,
        UnityEngine.Animations.AnimatorControllerPlayable controller)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex, controller);
        _time = 0;
        _enableTimer = true;
        // Float Random.Range includes both ends, so the wait can land anywhere between the two
        // limits.
        _targetTime = Random.Range(_minimumWaitTime, _maximumWaitTime);
        
    }

   override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, 
       UnityEngine.Animations.AnimatorControllerPlayable controller)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex, controller);
        if(_enableTimer)
        {
            _time += Time.deltaTime;
            if (_time > _targetTime)
            {
                SelectState(animator);
                // Disabled after firing, so only one trigger fires per state entry until the next
                // OnStateEnter.
                _enableTimer = false;
            }
        }
    }

    private void SelectState(Animator animator)
    {
        // A value of 2.5 with the ranges above falls in [1, 4) and picks the second trigger.
        var value = Random.Range(0, _maxProbability);
        var triggerName = targetStates.First(t => t.minimumRange <= value && t.maximumRange > value).triggerName;
        animator.SetTrigger(triggerName);
        ChoiceTriggered?.Invoke(triggerName);
    }
}
