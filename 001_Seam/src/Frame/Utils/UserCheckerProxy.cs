/*
 * Applies checks set in the inspector, based on the user's linked accounts, to its GameObject when
 * Zenject injects the user model. Each check pairs a cause, evaluated against the user's Facebook
 * and Apple flags, with an effect that destroys, disables or enables the GameObject. Checks run in
 * list order, and the first check whose cause is false stops all later checks.
 */
using System;
using System.Collections.Generic;
using Frame.Authentication;
using UnityEngine;
using Zenject;

namespace Frame.Utils
{
    public class UserCheckerProxy : MonoBehaviour
    {
        private bool _triggerEffect;
        [SerializeField] private List<Check> _checks;

        private enum Cause
        {
            WhenTheUserHasFacebook,
            WhenTheUserDoesNotHasFacebook,
            WhenTheUserIsGuest,
            WhenTheUserIsNotGuest,
            WhenTheUserHasApple,
            WhenTheUserDoesNotHasApple,
        }

        private enum Effect
        {
            DestroySelf,
            Disable,
            Enable,
        }

        [Inject]
        private void Init(IUserModel userModel)
        {
            var user = userModel.User;

            foreach (var check in _checks)
            {
                switch (check.Cause)
                {
                    case Cause.WhenTheUserHasFacebook:
                        _triggerEffect = user.HasFacebook;
                        break;

                    case Cause.WhenTheUserDoesNotHasFacebook:
                        _triggerEffect = !user.HasFacebook;
                        break;

                    case Cause.WhenTheUserIsGuest:
                        // A guest is a user with neither Facebook nor Apple linked.
                        _triggerEffect = !user.HasFacebook && !user.HasApple;
                        break;

                    case Cause.WhenTheUserIsNotGuest:
                        _triggerEffect = user.HasFacebook || user.HasApple;
                        break;

                    case Cause.WhenTheUserHasApple:
                        _triggerEffect = user.HasApple;
                        break;

                    case Cause.WhenTheUserDoesNotHasApple:
                        _triggerEffect = !user.HasApple;
                        break;

                    // Thrown for enum values outside the declared ones, such as a serialized
                    // number with no matching member.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Order matters: with checks (WhenTheUserIsGuest, Disable) then
                // (WhenTheUserHasApple, Enable), an Apple user fails the first check and the
                // second is never evaluated.
                if (!_triggerEffect) return;

                switch (check.Effect)
                {
                    case Effect.DestroySelf:
                        // Unity defers Destroy to the end of the frame, so later checks still run
                        // and can still change the active state.
                        Destroy(gameObject);
                        break;

                    case Effect.Enable:
                        gameObject.SetActive(true);
                        break;

                    case Effect.Disable:
                        gameObject.SetActive(false);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [Serializable]
        private class Check
        {
            public Cause Cause;
            public Effect Effect;
        }
    }
}
