/*
 * Sequence task that shows the retrigger popup with the model's FreeSpinsAwarded count and the
 * configured display time. It completes when the popup raises CompletedCallback. The prefab is
 * instantiated inactive, configured, then activated. NotifyCompleted unhooks before raising
 * Completed, and Dispose unhooks as well whenever a popup was created.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Zenject;
using Raltero.Slots.Services.Providers;
using System;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins.RetriggerPopup
{
    [SPKTask("ShowFreeSpinsRetriggerPopup")]
    public class ShowUniversalFreeSpinsReTriggerPopupTask : ITask, IDisposable
    {
        IInstantiator _instantiator;
        private FreeSpinsTransitionsConfigVO _freeSpinsTransitionsConfigVo;
        private IFreeSpinsModel _freeSpinsModel;

        GameObject _gameObject;
        UniversalReTriggerFreeSpinsPopup _universalReTriggerFreeSpinsPopup;

        [Inject]
        public void Init(IInstantiator instantiator,
            FreeSpinsTransitionsConfigVO freeSpinsTransitionsConfigVo,
            IFreeSpinsModel freeSpinsModel)
        {
            _instantiator = instantiator;
            _freeSpinsTransitionsConfigVo = freeSpinsTransitionsConfigVo;
            _freeSpinsModel = freeSpinsModel;
        }

        public event Action<ITask> Completed;

        public void Execute()
        {
            _gameObject = _instantiator.InstantiatePrefab(_freeSpinsTransitionsConfigVo.freeSpinsRetriggerPrefab);
            // Inactive during setup, so the popup's Start, which plays its sound and hooks the
            // animator, runs after Freespins and Time are set.
            _gameObject.SetActive(false);
            _universalReTriggerFreeSpinsPopup = _gameObject.GetComponent<UniversalReTriggerFreeSpinsPopup>();
            _universalReTriggerFreeSpinsPopup.CompletedCallback += NotifyCompleted;
            _universalReTriggerFreeSpinsPopup.Freespins = _freeSpinsModel.FreeSpinsAwarded;
            _universalReTriggerFreeSpinsPopup.Time = _freeSpinsTransitionsConfigVo.freeSpinsRetriggerTime;

            _gameObject.SetActive(true);
        }

        public void NotifyCompleted()
        {
            _universalReTriggerFreeSpinsPopup.CompletedCallback -= NotifyCompleted;
            // Completed has no null check and needs a subscriber.
            Completed.Invoke(this);
        }

        public void Dispose()
        {
            if (_universalReTriggerFreeSpinsPopup != null)
            {
                _universalReTriggerFreeSpinsPopup.CompletedCallback -= NotifyCompleted;
            }
        }
    }
}
