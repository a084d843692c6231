/*
 * MonoBehaviour that labels the multiplier wheel and snaps both wheel groups to landing angles.
 * Zenject's Init links it to the presenter both ways. The presenter then calls SetValues with a
 * request, and RotateWheels later reuses that stored request.
 */
using System.Collections.Generic;
using Raltero.Slots.Utils;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    public class DoubleWheelView : MonoBehaviour
    {
        private IDoubleWheelPresenter _doubleWheelPresenter;

        [SerializeField] private Transform _wofWheelGroup;
        [SerializeField] private Transform _multiWheelGroup;
        [SerializeField] private List<TextFieldWrapper> _multiplierWheelTexts;

        private DoubleWheelRequestVO _requestVo;

        [Inject]
        public void Init(IDoubleWheelPresenter doubleWheelPresenter)
        {
            _doubleWheelPresenter = doubleWheelPresenter;
            _doubleWheelPresenter.View = this;
        }

        public void SetValues(DoubleWheelRequestVO doubleWheelRequest)
        {
            // Writes one label per value, so _multiplierWheelTexts needs at least as many entries
            // as the list.
            for (var index = 0; index < doubleWheelRequest.MultiplierWheelValues.Count; index++)
            {
                var multiplierWheelValue = doubleWheelRequest.MultiplierWheelValues[index];
                _multiplierWheelTexts[index].text = FormattingTools.FormatMKC(multiplierWheelValue);
            }

            _requestVo = doubleWheelRequest;
        }

        public void RotateWheels()
        {
            // Integer math: 24 segments and index 5 give -360 / 24 = -15, times 5 is -75 degrees;
            // a count such as 7 gives a truncated step of -51.
            var wofAngle = -360 / _requestVo.WofWheelCount * _requestVo.WofWheelIndex;
            _wofWheelGroup.localRotation = Quaternion.Euler(0, 0, wofAngle);
            // Same rule for the second wheel; a zero count throws DivideByZeroException.
            var multiAngle = -360 / _requestVo.MultiWheelCount * _requestVo.MultiWheelIndex;
            _multiWheelGroup.localRotation = Quaternion.Euler(0, 0, multiAngle);
        }
    }
}
