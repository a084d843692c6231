// Stand-in for UnityEngine.UI.Extensions (the Unity UI Extensions add-on): UI_InfiniteScroll.
// Nothing scrolls here; Init finds the scroll view and its items.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class UI_InfiniteScroll : MonoBehaviour
    {
        private readonly List<RectTransform> _items = new List<RectTransform>();

        public ScrollRect scrollRect { get; private set; }
        public bool isInitialized { get; private set; }

        /// <summary>Takes the ScrollRect on this object and the content's direct children as the items.</summary>
        public void Init()
        {
            scrollRect = GetComponent<ScrollRect>();
            _items.Clear();
            var content = scrollRect != null ? scrollRect.content : null;
            if (content != null)
                for (int i = 0; i < content.childCount; i++)
                    if (content.GetChild(i) is RectTransform item)
                        _items.Add(item);
            isInitialized = true;
        }
    }
}
