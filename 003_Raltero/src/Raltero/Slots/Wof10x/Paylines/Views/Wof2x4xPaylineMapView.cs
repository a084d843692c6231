/*
 * Scene component that holds an inspector-edited list of payline entries, each pairing a payline
 * ID with an index. On injection it hands itself to the payline map presenter, which resolves IDs
 * against this list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof10x.Paylines.Views
{
    public class Wof2x4xPaylineMapView : MonoBehaviour
    {
        [SerializeField]
        private List<Wof2x4xPaylineMapEntry> paylineMap;

        private Wof2x4xIPaylineMapPresenter _paylineMapPresenter;
        public List<Wof2x4xPaylineMapEntry> PaylineMap
        {
            get
            {
                return paylineMap;
            }
        }

        [Inject]
        public void Init(Wof2x4xIPaylineMapPresenter paylineMapPresenter)
        {
            _paylineMapPresenter = paylineMapPresenter;
            _paylineMapPresenter.RegisterView(this);
        }
    }

    [Serializable]
    public class Wof2x4xPaylineMapEntry
    {
        public string id;
        /// <summary>
        /// Position in the paylines model's Paylines list.
        /// </summary>
        public int index;
    }
}
