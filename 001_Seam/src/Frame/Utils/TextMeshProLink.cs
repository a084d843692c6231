/*
 * Opens the URL held in a clicked TextMeshPro link tag. Start resolves the text component and its
 * canvas camera. OnPointerClick hit-tests the pointer position against the text's links and passes
 * the clicked link's ID to Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace Frame.Utils
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextMeshProLink : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        [Tooltip("Add and URL in the text tagging with: <link=\"url\">text</link>")]
        private TMP_Text pTextMeshPro;

        private Camera pCamera;

        void Start()
        {
            pTextMeshPro = pTextMeshPro ?? GetComponent<TextMeshProUGUI>();
            pCamera = pTextMeshPro?.canvas.worldCamera;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            var linkIndex = TMP_TextUtilities.FindIntersectingLink(pTextMeshPro, eventData.position, pCamera);

            // A result of -1 means the click hit no link.
            if (linkIndex == -1) return;
            var linkInfo = pTextMeshPro.textInfo.linkInfo[linkIndex];
            Application.OpenURL(linkInfo.GetLinkID());
        }
    }    
}
