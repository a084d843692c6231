/*
 * Defines a UI grid component that stores grid settings, a list of prefabs and cached
 * RectTransform data, plus a stacked subclass that reorders its children's drawing order.
 * TransformCache copies a RectTransform's layout values into serializable fields so they can be
 * kept in the lists on CustomGrid. Children are identified by their ICustomGridElement id, and
 * StackView uses those ids, or object names, to set sibling indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    [System.Serializable]
    public class TransformCache
    {
        public Vector2 pivot;
        public Vector2 anchor;
        public Vector3 position;
        public Vector3 scale;
        public float width;
        public float height;
        public string gameObjectName;
    
        /// <summary>
        /// Vector2 and Vector3 are value types, so each field holds its own copy. anchor stores
        /// anchoredPosition, not the anchor min or max, and width and height come from rect, so
        /// they are the laid-out size.
        /// </summary>
        public void updateDataFromTransform(RectTransform rectTransform)
        {
            pivot = new Vector2(rectTransform.pivot.x, rectTransform.pivot.y);
            anchor = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y);
            position = new Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, rectTransform.localPosition.z);
            width = rectTransform.rect.width;
            height = rectTransform.rect.height;
            scale = rectTransform.localScale;
            gameObjectName = rectTransform.gameObject.name;
        }
    }

    [System.Serializable]
    [ExecuteInEditMode]
    public class CustomGrid :UIBehaviour , ILayoutGroup, ILayoutController
    {
        public enum ENUM_ALIGNMENT {HORIZONTAL, VERTICAL}
        public float gridWidth = 0;
        public float gridHeight = 0;
        public int paddingX = 0;
        public int paddingY = 0;
        public int row = 0;
        public int col = 0;
        public ENUM_ALIGNMENT alignment = ENUM_ALIGNMENT.HORIZONTAL;

        protected int _runningIndex = 0;
        string _prefabName;

        [Header("List of available prefabs to populate the grid")]
        public List<GameObject> prefabsList = new List<GameObject>();

        [HideInInspector]
        public bool autoRefresh = false;

        [HideInInspector]
        public bool autoRefreshChild = true;

        [SerializeField][HideInInspector]
        public List<int> sPrefabs = new List<int>();
  
        [HideInInspector][SerializeField]
        public List<string> nonIndexedPrefabs = new List<string>();
        
        [SerializeField]
        public List<TransformCache> transformCache = new List<TransformCache>();

        [SerializeField]
        public TransformCache parentTransformCache = new TransformCache();
        #region Handle

        /// <summary>
        /// This is zero whenever row or col is zero; for example, 3 rows by 5 columns gives 15.
        /// </summary>
        public int numCells{get{return row*col;}}

        protected int currentGridX = 0;
        protected int currentGridY = 0;
       
        /// <summary>
        /// ILayoutController requires this method and it is left empty, so layout passes do not
        /// move any children.
        /// </summary>
        public void SetLayoutHorizontal()
        {

        }

        public void SetLayoutVertical()
        {

        }

        /// <summary>
        /// Returns -1 when the transform has no ICustomGridElement component, so callers can tell a
        /// missing element from a real id.
        /// </summary>
        public int getIdFromTransform(Transform transform)
        {
            
            ICustomGridElement customGridElement = transform.GetComponent<ICustomGridElement>();
            
            if (customGridElement != null)
            {
                return customGridElement.id;
            }
            else
            {
                return -1;
            }
        }

        #endregion
    }

    [Serializable]
    public class StackView : CustomGrid
    {
        public enum ENUM_ZORDER {FRONT_TO_BACK, BACK_TO_FRONT}
        public int delWidth = 0;
        public int delHeight = 0;
        public ENUM_ZORDER order;

        #region Handle

        /// <summary>
        /// Only FRONT_TO_BACK reorders children; with BACK_TO_FRONT the order stays as it is. Ids
        /// are walked from numCells - 1 down to 0.
        /// </summary>
        public void updateZOrder()
        {
            int currentIndex = numCells - 1;

            if(order == ENUM_ZORDER.FRONT_TO_BACK)
            {
                while(currentIndex >= 0)
                {
                    // currentIndex is decremented before the sibling index is worked out. With
                    // four children, id 3 gets index 4 - 2 - 1 = 1 and id 2 gets 4 - 1 - 1 = 2.
                    getChildById(currentIndex--).SetSiblingIndex(transform.childCount - currentIndex -1);
                }
            }
        }

        /// <summary>
        /// Scans direct children only and returns the first one whose ICustomGridElement id
        /// matches, or null when none does.
        /// </summary>
        public Transform getChildById(int id)
        {
            foreach (Transform child  in transform)
            {
                if (child.GetComponent<ICustomGridElement>().id == id)
                {
                    return child;
                }
            }
            return null;
        }

        Transform getChildByIndex(int index)
        {
            return transform.GetChild(index);

        }

        /// <summary>
        /// The child named at position i gets sibling index i, so names later in the list are drawn
        /// over earlier ones.
        /// </summary>
        public void updateZOrderByName(IList<string> names)
        {
            for (int i = 0; i < names.Count; i++)
            {
                string name = names[i];
                transform.Find(name).SetSiblingIndex(i);
            }
        }
        #endregion
    }
}
