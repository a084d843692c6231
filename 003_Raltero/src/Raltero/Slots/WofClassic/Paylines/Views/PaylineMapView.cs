/*
 * Holds an inspector-edited table from payline id to payline index. On injection it hands itself
 * to the presenter, which reads the table on every lookup.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WofClassic.Paylines.Views
{
    public class PaylineMapView : MonoBehaviour
    {
        [SerializeField] private List<PaylineMapEntry> paylineMap;
        
        public List<PaylineMapEntry> PaylineMap { get { return paylineMap; } }
        
        private IPaylineMapPresenter _paylineMapPresenter;

        [Inject]
        public void Init(IPaylineMapPresenter paylineMapPresenter)
        {
            _paylineMapPresenter = paylineMapPresenter;
            _paylineMapPresenter.RegisterView(this);
        }
    }
    
    [System.Serializable]
    public class PaylineMapEntry
    {
        public string id;
        /// <summary>
        /// Position in the paylines model's list. The presenter skips the entry if this is out of
        /// range.
        /// </summary>
        public int index;
    }
}
