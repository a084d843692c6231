using System;

namespace Frame.AssetLoading
{
    // Wraps a bundle loading operation and holds a reference counter for stay updated on the number of references over the operation
    public class BundleLoadingOperation
    {
        /// <summary>
        /// Counts current subscribers to Completed, not outstanding loads; each add raises it and
        /// each remove lowers it.
        /// </summary>
        public int ReferenceCount { get; private set; }

        public event Action Completed
        {
            add
            {
                _completed += value;
                ReferenceCount++;
            }
            remove
            {
                _completed -= value;
                ReferenceCount--;
            }
        }

        private event Action _completed;
        public event Action<string> Failed;

        public BundleLoadingOperation()
        {
            ReferenceCount = 0;
        }

        public void Complete()
        {
            // Subscribers run before the lists are cleared, so a handler that subscribes again
            // during completion is dropped.
            _completed?.Invoke();
            // Handlers are released after one outcome, but ReferenceCount keeps its last value
            // because clearing bypasses the remove accessor.
            Dispose();
        }

        public void Fail(string error)
        {
            Failed?.Invoke(error);
            Dispose();
        }

        private void Dispose()
        {
            _completed = null;
            Failed = null;
        }
    }
}
