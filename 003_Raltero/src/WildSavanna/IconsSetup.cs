/*
 * ScriptableObject asset that maps string ids to icon prefabs and also holds a shared container
 * prefab. On enable it copies the serialized id and prefab pairs into a dictionary, which the
 * indexer reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WildSavanna
{
    [CreateAssetMenu]
    public class IconsSetup : ScriptableObject
    {
        public Transform IconContainer
        {
            get { return _iconContainer; }
        }

        public Transform this[string id]
        {
            get { return _icons[id]; }
        }

        [SerializeField]
        private Transform _iconContainer;
        [SerializeField]
        private MessageIcon[] _messageIcons;

        private Dictionary<string, Transform> _icons;
        
        private void OnEnable()
        {
            _icons = new Dictionary<string, Transform>(_messageIcons.Length);
            foreach (var messageIcon in _messageIcons)
            {
                // A duplicate id throws here, and the indexer throws KeyNotFoundException for an
                // id that is not listed.
                _icons.Add(messageIcon.Id, messageIcon.Prefab);
            }
        }

        [Serializable]
        private class MessageIcon
        {
            public string Id
            {
                get { return _id; }
            }

            public Transform Prefab
            {
                get { return _iconPrefab; }
            }

            [SerializeField]
            private string _id;
            [SerializeField]
            private Transform _iconPrefab;
        }
    }
}
