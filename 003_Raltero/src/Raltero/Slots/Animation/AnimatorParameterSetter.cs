/*
 * Sets one Animator parameter, picked in the Inspector by type and name, to a stored value each
 * time Execute is called; Awake must run first so the Animator fallback and the name hash are
 * ready.
 */
using UnityEngine;

namespace Raltero.Slots.Animation
{
    public class AnimatorParameterSetter : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private AnimatorControllerParameterType parameterType;
        [SerializeField] private string parameterName;
        [SerializeField] private bool boolValue;
        [SerializeField] private int intValue;
        [SerializeField] private float floatValue;

        private int parameterHash;

        public void Awake()
        {
            // With no Animator assigned, the one on this same object is used.
            if (animator == null)
            {
                animator = gameObject.GetComponent<Animator>();
            }

            // An empty name is only logged, and Awake still goes on to hash it.
            if (string.IsNullOrEmpty(parameterName))
            {
                UnityEngine.Debug.LogError("Parameter name is empty");
            }

            // Hashing once here lets Execute address the parameter by integer id instead of by
            // string on every call.
            parameterHash = Animator.StringToHash(parameterName);
        }

        public void Execute()
        {
            switch (parameterType)
            {
                // A trigger uses only the hash, so the stored bool, int and float values are
                // ignored.
                case AnimatorControllerParameterType.Trigger:
                    animator.SetTrigger(parameterHash);
                    break;

                case AnimatorControllerParameterType.Bool:
                    animator.SetBool(parameterHash, boolValue);
                    break;

                case AnimatorControllerParameterType.Int:
                    animator.SetInteger(parameterHash, intValue);
                    break;

                case AnimatorControllerParameterType.Float:
                    animator.SetFloat(parameterHash, floatValue);
                    break;

                default:
                    UnityEngine.Debug.LogErrorFormat("Unknown paramter type '{0}'", parameterType);
                    break;
            }
        }
    }
}
