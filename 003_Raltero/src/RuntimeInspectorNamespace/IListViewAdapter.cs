/*
 * Feeds a recycling list view: the adapter gives the item count and height, creates items, fills
 * reused ones and handles clicks. A second interface models a refreshable hierarchy root.
 */
using UnityEngine;

namespace RuntimeInspectorNamespace
{
    public interface IHierarchyRootContent
    {
        string Name { get; }
        bool IsValid { get; }
        System.Collections.Generic.List<GameObject> Children
        {
            get;
            set;
        }

        void Refresh();
    }

    public interface IListViewAdapter
    {
        int Count { get; }
        float ItemHeight { get; }

        RecycledListItem CreateItem(Transform parent);
        void SetItemContent(RecycledListItem item);
        void OnItemClicked(RecycledListItem item);
    }
}
