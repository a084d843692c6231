/*
 * Holds one queued popup request: an id, a params object, a callback and three flags. All values
 * are set once in the constructor and exposed through getter-only properties. ShouldThrowException
 * defaults to true, so callers that omit it get true.
 */
using System;

namespace Frame.ScreenManagement
{
    public class PopupQueueEntry
    {
        public string Id { get; }
        
        public object ParamsObject { get; }
        
        public Action OnShownCallback { get; }
        
        public bool HasOwnDarkOverlay { get; }
        
        public bool ShowSpinner { get; }

        public bool ShouldThrowException { get; }

        public PopupQueueEntry(string id, object paramsObject, Action onShownCallback, bool hasOwnDarkOverlay, bool showSpinner, bool shouldThrowException = true)
        {
            this.Id = id;
            this.ParamsObject = paramsObject;
            this.OnShownCallback = onShownCallback;
            this.HasOwnDarkOverlay = hasOwnDarkOverlay;
            this.ShowSpinner = showSpinner;
            this.ShouldThrowException = shouldThrowException;
        }
    }
}
