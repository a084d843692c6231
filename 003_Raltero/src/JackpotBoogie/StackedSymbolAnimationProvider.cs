/*
 * Lets callers start the character effect held by the animator's first StackedSymbolsState
 * behaviour.
 */
using UnityEngine;

namespace JackpotBoogie
{
    public class StackedSymbolAnimationProvider : MonoBehaviour
    {
        [SerializeField]
        Animator _animator;
    
        public void ShowEffect()
        {
            _animator.GetBehaviour<StackedSymbolsState>().ShowEffect();
        }
    }
}
