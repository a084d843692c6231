using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace JackpotBoogie
{
    /// <summary>
    /// Draws items without replacement, with probability proportional to weight; items already
    /// drawn stay excluded until Reset.
    /// </summary>
    public abstract class WeightedList<T> where T : IWeightedListItem
    {
        /** Protected List **/
        protected List<T> _items;
        protected List<T> _itemOutcomes;

        /// <summary>
        /// LoadFromAsset/Generate a list of items with fixed weights
        /// </summary>
        /// <returns> IEnumerable of weightings </returns>
        protected abstract IEnumerable<T> CreateWeightedList();

        /// <summary>
        /// WeightedList Constructor creates new list of IWeightedListItem items
        /// </summary>
        public WeightedList()
        {
            _items = new List<T>(CreateWeightedList());
            _itemOutcomes = new List<T>();
        }

        /// <summary>
        /// The weightings data
        /// </summary>
        public IList<T> items
        {
            get { return _items.AsReadOnly(); }
        }

        /// <summary>
        /// The weighting outcome data after executing PickOutcomes/GetMostLikelyOutcome
        /// </summary>
        public IList<T> itemOutcomes
        {
            get { return _itemOutcomes.AsReadOnly(); }
        }

        /// <summary>
        /// Get total weighting of the list
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private static float GetTotalWeight(IEnumerable<T> items)
        {
            float totalWeight = 0;
            foreach (var item in items)
            {
                totalWeight += item.weight;
            }
            return totalWeight;
        }

        public int GetIndex(T item)
        {
            if (item != null && _items.Contains(item))
                return _items.IndexOf(item);
            return -1;
        }
        
        /// <summary>
        /// Generates the next Outcome based on the remaining list of weightings
        /// </summary>
        /// <returns>item picked</returns>
        public virtual T PopNextOutcome()
        {
            // unused values
            var unusedweightings = _items.Except(_itemOutcomes).ToList();

            float sum = GetTotalWeight(unusedweightings);

            // pick a random number from 0 to sum
            float randomResult = UnityEngine.Random.Range(0, sum);

            float pastThreshold = 0.0f;
            for (int i = 0; i < unusedweightings.Count; i++)
            {
                T weight = unusedweightings[i];
                float currentThreshold = pastThreshold + weight.weight;

                // The bounds are inclusive, so a roll landing exactly on a boundary goes to the
                // earlier item.
                if (pastThreshold <= randomResult && randomResult <= currentThreshold)
                {
                    _itemOutcomes.Add(weight);
                    return weight;
                }

                pastThreshold = currentThreshold;
            }

            // Returns default when nothing is left or when the total weight is zero and no
            // boundary is met; PopRemainingOutcomes stops on that.
            return default(T);
        }

        /// <summary>
        /// Pops all remaining outcomes in picked order
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<T> PopRemainingOutcomes()
        {
            var outcomeList = new List<T>();
            T lastWeighting = PopNextOutcome();
            
            while (lastWeighting != null)
            {
                outcomeList.Add(lastWeighting);
                lastWeighting = PopNextOutcome();
            }

            return outcomeList;
        }

        /// <summary>
        /// Forces a specific outcome; throws when the index is out of range, the item is null, or
        /// the item has already been used.
        /// </summary>
        public T PickOutcome(int index)
        {
            if (index >= 0 && index < _items.Count)
            {
                T item = _items[index];

                if (item == null)
                    throw new InvalidOperationException($"{typeof(T).Name} is null");

                if (!_itemOutcomes.Contains(item))
                    _itemOutcomes.Add(item);
                else
                    throw new InvalidOperationException($"{typeof(T).Name} already is used as an outcome");

                return item;
            }

            throw new IndexOutOfRangeException("index out of range");
        }

        public void Reset()
        {
            _itemOutcomes.Clear();
        }
    }
}
