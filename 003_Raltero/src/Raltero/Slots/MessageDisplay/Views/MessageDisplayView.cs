/*
 * Text view that registers itself with the message presenter under its serialized id when Zenject
 * injects it, then shows messages in one of two modes. Plain mode writes to textObject. Icons mode
 * writes to a separate text and puts one icon prefab per symbol id into ordered containers. The
 * mode containers are toggled only when both containers and the icons text are assigned; otherwise
 * the switches are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.MessageDisplay.Views
{
    public class MessageDisplayView : MonoBehaviour, IMessageDisplayView
    {
        /// <summary>
        /// Every view left with this id registers under "Default", so only one such view can exist
        /// per presenter before RegisterView throws.
        /// </summary>
        public static readonly string DEFAULT = "Default";
        
        [SerializeField] private string id = DEFAULT;

        [SerializeField] private TMP_Text textObject;

        [SerializeField] private GameObject normalModeContainer;
        [SerializeField] private GameObject iconsModeContainer;
        [SerializeField] private TMP_Text iconsModeTextObject;
        [SerializeField] private List<GameObject> iconContainers;
        [SerializeField] private List<MessageIconPrefab> _iconPrefabs;
        private Messages.IMessageDisplayPresenter _messageDisplayPresenter;

        [Inject]
        public void Init(Messages.IMessageDisplayPresenter messageDisplayPresenter)
        {
            _messageDisplayPresenter = messageDisplayPresenter;
            _messageDisplayPresenter.RegisterView(this, id);
        }

        public void Show(string message)
        {
            ActivateNormalMode();
            // Turns the two-character sequence backslash-n from config text into a real line
            // break.
            textObject.text = message.Replace("\\n", "\n");
        }

        public void Clear()
        {
            textObject.text = String.Empty;
            if (IsIconsModeSetup())
            {
                iconsModeTextObject.text = String.Empty;
                CleanupIconContainers();
            }
        }

        private bool IsIconsModeSetup()
        {
            return normalModeContainer != null
                   && iconsModeContainer != null
                   && iconsModeTextObject != null;
        }

        /// <summary>
        /// Needs the icons fields assigned. Reverses iconsIds in place, so the last id lands in
        /// container 0: for ids [A,B,C], container 0 gets C and container 2 gets A. Each id must
        /// match a MessageIconPrefab Id, and there must be at least as many containers as ids, or
        /// First or the list index throws.
        /// </summary>
        public void ShowWithIcons(string message, List<string> iconsIds)
        {
            ActivateIconsMode();
            iconsModeTextObject.text = message.Replace("\\n", "\n");
            CleanupIconContainers();
            
            iconsIds.Reverse();
            for (int i = 0; i < iconsIds.Count; i++)
            {
                var iconContainer = iconContainers[i];
                var prefab = Instantiate(_iconPrefabs.First(x => x.Id == iconsIds[i]).Prefab);
                // Setting transform.parent keeps the world transform, so position and scale are
                // reset relative to the container afterwards.
                prefab.transform.parent = iconContainer.transform;
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = new Vector3(1,1,1);
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so removed icons still exist as children
        /// for the rest of this frame.
        /// </summary>
        private void CleanupIconContainers()
        {
            foreach (var container in iconContainers)
            {
                foreach (Transform child in container.transform)
                {
                    Destroy(child.gameObject);
                }    
            }
        }

        private void ActivateNormalMode()
        {
            if (IsIconsModeSetup())
            {
                normalModeContainer.SetActive(true);
                iconsModeContainer.SetActive(false);    
            }
        }
        
        private void ActivateIconsMode()
        {
            if (IsIconsModeSetup())
            {
                normalModeContainer.SetActive(false);
                iconsModeContainer.SetActive(true);
            }
        }
    }

    [Serializable]
    public class MessageIconPrefab
    {
        [SerializeField] private string id;
        public string Id => id;

        [SerializeField] private GameObject prefab;
        public GameObject Prefab => prefab;
    }
            
}
