/*
 * Turns the free-spins disc and the multiplier disc so each shows its awarded value.
 * SetReelsInPlace resets both rotations and asks the bonus wheel model for the values. It then
 * rotates each disc according to the index of its value in the configured clockwise list.
 */
using System;
using System.Collections.Generic;
using Zenject;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.Wheel
{
    public class RSBonusWheel : MonoBehaviour
    {
        public GameObject FreeSpinsWheel;
        public GameObject MultiplierWheel;

        public Animator MainGameAnimator;

        BonusWheelConfigurationVO _config;
        int _multiplier;
        int _freeSpins;

        private IBonusWheelPM _bonusWheelPm;

        [Inject]
        public void Init(
            IBonusWheelPM bonusWheelPm,
            BonusWheelConfigurationVO wheelConfigurationVo
            )
        {
            _config = wheelConfigurationVo;
            _bonusWheelPm = bonusWheelPm;
        }

        public void SetReelsInPlace()
        {
            // Resetting first makes the rotation absolute; without it, repeated calls would add
            // up.
            FreeSpinsWheel.transform.rotation = Quaternion.identity;
            MultiplierWheel.transform.rotation = Quaternion.identity;

            var rsBonusValuesVo = _bonusWheelPm.GetBonusValues();

            RotateDisc(FreeSpinsWheel,
                _config.FreeSpinsValuesInClockWiseOrder,
                rsBonusValuesVo.FreeSpinsValue);

            RotateDisc(MultiplierWheel,
                _config.MultiplierValuesInClockWiseOrder,
                rsBonusValuesVo.MultipliersValue);
        }

        private void RotateDisc(GameObject wheel, List<int> values, int target)
        {
            // Each value gets an equal slice: with 8 values a slice is 45 degrees, so a value at
            // index 3 turns the disc 135 degrees about the forward axis.
            float wheelPart = 360f / values.Count;

            // IndexOf returns the first match, so a duplicated value always lands on its first
            // slot.
            int idx = values.IndexOf(target);
            if (idx == -1)
            {
                throw new ArgumentException("[RS Bonus wheel] The value " + target + " is not configured.");
            }

            float rotation = idx * wheelPart;
            wheel.transform.Rotate(Vector3.forward, rotation);
        }
        
    }
}
