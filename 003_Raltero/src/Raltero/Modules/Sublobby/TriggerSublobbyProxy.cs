/*
 * Starts a sublobby load after a configurable delay. The location passed along comes from the
 * Inspector or, when that is empty, from LocationUtil's current location.
 */
using System.Collections;
using Raltero.Modules.Analytics;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class TriggerSublobbyProxy : MonoBehaviour
    {
        [SerializeField] private string _location = "";
        [SerializeField] private float _loadDelay = 1;

        private ISublobbyActivationService _sublobbyLoader;
        private LocationUtil _locationUtil;

        [Inject]
        public void Init(ISublobbyActivationService sublobbyActivationService, LocationUtil locationUtil)
        {
            this._sublobbyLoader = sublobbyActivationService;
            this._locationUtil = locationUtil;
        }

        public void LoadSublobby(string sublobbyId)
        {
            // Because this runs as a coroutine, the load only happens if this object stays active
            // for _loadDelay seconds.
            this.StartCoroutine(this.LoadSublobbyCoroutine(sublobbyId));
        }

        private IEnumerator LoadSublobbyCoroutine(string sublobbyId)
        {
            // The location is chosen before the wait, so a location change during the delay is not
            // picked up.
            var location = string.IsNullOrEmpty(this._location) ? this._locationUtil.CurrentLocation : this._location;
            yield return new WaitForSeconds(this._loadDelay);
            this._sublobbyLoader.LoadSublobby(sublobbyId, location);
        }
    }
}
