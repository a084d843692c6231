/*
 * Forwards Play and bool-parameter calls to a serialized Animator, so that inspector events can
 * drive animation by state or parameter name.
 */
using UnityEngine;

public class AnimatorProxy : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    
    public void Play(string stateName)
    {
        _animator?.Play(stateName);
    }

    public void EnableBoolean(string booleanParameter)
    {
        _animator?.SetBool(booleanParameter, true);
    }
    
    public void DisableBoolean(string booleanParameter)
    {
        _animator?.SetBool(booleanParameter, false);
    }
}
