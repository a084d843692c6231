/*
 * Virtualized vertical list that reuses a fixed pool of child objects to show a data list longer
 * than the pool. Awake collects the pool from the container's children, and UpdateItems binds the
 * current window of data to it. OnLastBecameFirst and OnFirstBecameLast then slide that window one
 * entry at a time, rebinding the one recycled slot. Binding is done by subscribers of OnSetItem,
 * which receive the pooled object and its data entry; slots past the end of the data are hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;
using System;
using UnityEngine.UI;

namespace Raltero.Modules.WinnersRush
{
	public class InfiniteListView : MonoBehaviour
	{
		public event Action<GameObject, object> OnSetItem;

		public readonly List<GameObject> Items = new List<GameObject>();
		/// <summary>
		/// Must be set before Awake, since the masked count is derived from it there.
		/// </summary>
		public int VisibleItems;

		[SerializeField] private Transform _container;
		[SerializeField] private UI_InfiniteScroll _infiniteScroll;
		[SerializeField] private ScrollRect _scrollRect;

		private IList _currentDataList;

		private int _listIndex;
		private int _maskedItemsPerSide;
			
		private void Awake()
		{
			// Kept hidden until UpdateItems supplies data.
			_container.gameObject.SetActive(false);
			
			foreach (Transform item in _container)
			{
				GameObject go = item.gameObject;
				Items.Add(go);
			}

			// Pool slots held outside the visible area on each side, e.g. 10 items with 6 visible
			// gives 2; the window index starts there so the first data entry maps to slot 0.
			_maskedItemsPerSide = (Items.Count - VisibleItems) / 2;
			_listIndex = _maskedItemsPerSide;
		}


		/// <summary>
		/// Leaves _listIndex unchanged, so a refresh keeps the current scroll window and only
		/// rebinds its contents.
		/// </summary>
		public void UpdateItems(IList newDataList)
		{
			_currentDataList = newDataList;

			_container.gameObject.SetActive(true);
			SetScrollContainerSize();

			int firstItemIndex = _listIndex - _maskedItemsPerSide;
			for (int x = 0; x < Items.Count; x++)
			{
				// With 10 slots and 4 entries, slots 0 to 3 are bound and 4 to 9 hidden.
				int itemIndex = (x + firstItemIndex) % Items.Count;
				bool itemActive = (x + firstItemIndex) < _currentDataList.Count;

				// C# remainder keeps the sign, so when the window starts before index 0 the
				// negative slots are skipped.
				if (itemIndex >= 0)
				{
					if (itemActive)
					{
						OnSetItem?.Invoke(Items[itemIndex], _currentDataList[x + firstItemIndex]);
					}
					Items[itemIndex].SetActive(itemActive);
				}
			}
		}

		public void OnLastBecameFirst()
		{
			// Guards scroll events that arrive before UpdateItems has supplied data.
			if (_currentDataList == null)
			{
				return;
			}
			
			// Moves the window forward: with 10 slots, 2 masked and _listIndex 2, entry 10 is
			// bound to slot (10 + 10) % 10 = 0.
			int newNextItemIndex = _listIndex + Items.Count - _maskedItemsPerSide;
			_listIndex++;
			int itemIdx = (newNextItemIndex + Items.Count) % Items.Count;
			bool itemActive = newNextItemIndex < _currentDataList.Count;
				
			if (itemActive) 
			{
				OnSetItem?.Invoke(Items[itemIdx], _currentDataList[newNextItemIndex]);
			}
			
			Items[itemIdx].SetActive(itemActive);
		}

		public void OnFirstBecameLast()
		{
			if (_currentDataList == null)
			{
				return;
			}
				
			// Moves the window back: with _listIndex 3 and 2 masked, entry 0 goes to slot 0. This
			// index can go negative, so both bounds are checked.
			int newNextItemIndex = _listIndex - _maskedItemsPerSide - 1;
			_listIndex--;
			int itemIdx = (newNextItemIndex + Items.Count) % Items.Count;
			bool itemActive = newNextItemIndex >= 0 && newNextItemIndex < _currentDataList.Count;

			if (itemActive)
			{
				OnSetItem?.Invoke(Items[itemIdx], _currentDataList[newNextItemIndex]);
			}

			Items[itemIdx].SetActive(itemActive);
		}

		public void SetScroll(bool active)
		{
			_scrollRect.enabled = active;
		}

		private void SetScrollContainerSize()
		{
			if (Items.Count == 0)
			{
				return;
			}

			RectTransform itemRectTransform = Items[0].GetComponent<RectTransform>();
			// Container height covers the whole data list, e.g. 25 entries × 120 = 3000, so the
			// scroll range matches the data and not the pool.
			float heightSize = _currentDataList.Count * itemRectTransform.rect.height;
			
			RectTransform containerRectTransform = _container.GetComponent<RectTransform>();
			containerRectTransform.sizeDelta = new Vector2(containerRectTransform.sizeDelta.x, heightSize);
			// Re-initialized after the resize so the infinite scroll works from the new container
			// size.
			_infiniteScroll.Init();
			_scrollRect.movementType = ScrollRect.MovementType.Elastic;
		}
	}
}
