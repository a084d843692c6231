/*
 * On Start, applies each configured check whose IfActive matches the current IsActive value,
 * either destroying this object, destroying a target component, or toggling a target's enabled
 * flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.FeatureConfig
{
    public class FeatureConfigReactProxy : FeatureConfigProxy
    {
        [Serializable]
        private class Check
        {
            public bool IfActive;
            public Effect Effect;
            public UnityEngine.MonoBehaviour Target;
        }

        private enum Effect
        {
            DestroySelf,
            Destroy,
            Disable,
            Enable,
        }

        [SerializeField] private List<Check> _checks;

        void Start()
        {
            foreach (var check in _checks)
            {
                // IsActive is re-read for every check, so each check sees the model's value at
                // that moment.
                if (check.IfActive != IsActive)
                    continue;

                switch (check.Effect)
                {
                    case Effect.DestroySelf:
                        // Unity defers Destroy to the end of the frame, so the remaining checks in
                        // this loop still run.
                        Destroy(gameObject);
                        break;
                    case Effect.Destroy:
                        Destroy(check.Target);
                        break;
                    case Effect.Enable:
                        check.Target.enabled = true;
                        break;
                    case Effect.Disable:
                        check.Target.enabled = false;
                        break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
