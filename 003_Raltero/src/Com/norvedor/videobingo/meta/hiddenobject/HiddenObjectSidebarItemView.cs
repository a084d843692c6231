/*
 * Displays one sidebar entry: a name text and an icon picked from one of three per-room icon
 * arrays, with a cross-out animation when the object is found. Start maps room template ids 1, 2
 * and 3 to the ship, plane and car arrays. InitSidebarItem uses the model's room template id to
 * choose an array and the object id to choose the icon. Reset and removal both set id to 0, so the
 * entry stops matching click signals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectSidebarItemView : VBSceneView
    {
        public int id;
        public Text text;
        public Animator foundAnimation;

        public GameObject[] shipItems;
        public GameObject[] planeItems;
        public GameObject[] carItems;

        private Dictionary<int, GameObject[]> _itemDictionary;
        private GameObject _currentIcon;

        public MetaHiddenObjectModel model { get; set; }

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();
                _currentIcon = null;

                _itemDictionary.Clear();
                _itemDictionary = null;

                foundAnimation = null;
                shipItems = null;
                planeItems = null;
                carItems = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectSidebarItemView]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// The map is built in Start, so InitSidebarItem depends on Start having run first.
        /// </summary>
        void Start()
        {
            _itemDictionary = new Dictionary<int, GameObject[]>();
            _itemDictionary.Add(1, shipItems);
            _itemDictionary.Add(2, planeItems);
            _itemDictionary.Add(3, carItems);
        }

        public override bool InitView()
        {
            base.InitView();

            ResetLevel();

            return true;
        }

        public void InitSidebarItem(MetaObjectInfo objInfo)
        {
            foundAnimation.Play("HiddenObjectCrossOutReset", 0, 0f);

            id = objInfo.id;
            GameObject[] itemsArray;
            bool success = _itemDictionary.TryGetValue(model.GetRoomTemplateId(), out itemsArray);

            // Object ids are 1-based: id 3 selects itemsArray[2]. The model must return 1, 2 or 3,
            // because any other value leaves itemsArray null, and an object id larger than the
            // array length throws.
            SetIcon(itemsArray[objInfo.id - 1]);
            SetName(objInfo.name);

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Plays the cross-out and clears the id at once, then after 1.5 seconds hides the entry
        /// and invokes the callback if one was given.
        /// </summary>
        internal IEnumerator RemoveSidebarItem(OnAnimationComplete callBack = null)
        {
            foundAnimation.Play("HiddenObjectCrossOut", 0, 0f);
            id = 0;

            yield return new WaitForSeconds(1.5f);
            gameObject.SetActive(false);

            if (callBack != null)
            {
                callBack();
            }
        }

        private void SetName(string value)
        {
            text.text = value;
        }

        private void SetIcon(GameObject newIcon)
        {
            // Only one icon is visible at a time: the previous icon is hidden before the new one
            // is shown.
            if (_currentIcon != null)
            {
                _currentIcon.SetActive(false);
            }
            _currentIcon = newIcon;
            _currentIcon.SetActive(true);
        }

        public void ResetLevel()
        {
            id = 0;
            foundAnimation.Play("HiddenObjectCrossOutReset", 0, 0f);
            gameObject.SetActive(false);
        }


        public delegate void OnAnimationComplete();
    }
}
