/*
 * Represents one pickable door in the minigame, whose button raises OnClicked with the door itself
 * so a listener can tell which door was picked. Open drives the animator state integer, with 2 for
 * the picked door and 1 otherwise, and only the picked door spawns its effects after a delay. The
 * award text shows a value with an "x" suffix, either set directly or counted up by Rollup.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Diamond.Minigame
{
    public class DoorController : MonoBehaviour
    {
        [SerializeField]
        private float effectsDelay = 1f;
        [SerializeField]
        private float rollupDelay = 1f;
        [SerializeField]
        private float rollupDuration = 1f;

        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private string doorStateParameter = null;
        [SerializeField]
        private string showStarTrigger = null;

        [SerializeField]

        private TMP_Text awardText = null;
        [SerializeField]
        private Button button = null;
        [SerializeField]
        private GameObject openEffectsPrefab = null;
        [SerializeField]
        private Transform openEffectsContainer = null;

        private GameObject openEffects = null;

        public event Action<DoorController> OnClicked;

        private void Start()
        {
            // The lambda captures this, so listeners receive the door instance rather than the
            // button.
            button.onClick.AddListener(() => OnClicked?.Invoke(this));
        }

        public void ShowStar()
        {
            animator.SetTrigger(showStarTrigger);
        }

        public void Open(bool isSelected)
        {
            if (isSelected)
            {
                animator.SetInteger(doorStateParameter, 2);
                StartCoroutine(SpawnEffectsAfterDelay());
            }
            else
            {
                animator.SetInteger(doorStateParameter, 1);
            }
        }

        public void SetValue(int value)
        {
            awardText.text = value + "x";
        }

        public void Rollup(int startValue, int targetValue)
        {
            StartCoroutine(DoRollup(startValue, targetValue));
        }

        private IEnumerator SpawnEffectsAfterDelay()
        {
            yield return new WaitForSeconds(effectsDelay);

            openEffects = GameObject.Instantiate(openEffectsPrefab, openEffectsContainer);
        }

        private IEnumerator DoRollup(int startValue, int targetValue)
        {
            SetValue(startValue);

            yield return new WaitForSeconds(rollupDelay);

            float timePassed = 0f;
            int value = startValue;
            // After the delay the value climbs linearly from start to target across
            // rollupDuration. With start 2, target 10 and a duration of 2 s, coef is 4 per second,
            // so at 0.5 s the text reads 4x.
            float coef = (float)(targetValue - startValue) / rollupDuration;

            // The loop stops at the end of the duration or once the value reaches the target. The
            // final SetValue then writes the exact target whatever rounding or frame timing left,
            // and a target at or below the start skips the loop and jumps straight there.
            while (timePassed <= rollupDuration && value < targetValue)
            {
                int newValue = Mathf.RoundToInt(startValue + coef * timePassed);

                if (value != newValue)
                {
                    value = newValue;
                    SetValue(value);
                }

                yield return null;

                timePassed += Time.deltaTime;
            }

            SetValue(targetValue);
        }
    }
}
