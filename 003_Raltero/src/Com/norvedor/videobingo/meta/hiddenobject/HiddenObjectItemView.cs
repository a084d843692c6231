/*
 * Drives one clickable hidden object in a level: its button's interactivity, its found animation
 * and a floating award text spawned at a given position. A reset, which InitView also runs,
 * reactivates the object, rewinds the animation to its reset state and leaves the button disabled,
 * so the button must be enabled separately. A click disables the button before playing the found
 * animation, so the object stops taking further clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectItemView : VBSceneView
    {
        public Button button;
        public Animator foundAnimation;
        public int id;


        public override bool InitView()
        {
            base.InitView();
            
            ResetLevel();

            return true;
        }

        public override void Cleanup()
        {
            button = null;
            foundAnimation = null;

            base.Cleanup();
        }

        public void ToggleItem(bool toggle)
        {
            this.gameObject.SetActive(toggle);
        }

        public void OnHiddenObjectClicked()
        {
            ToggleItemInteractable(false);
            foundAnimation.Play("HiddenObjectFound", 0, 0f);
        }

        public void ToggleItemInteractable(bool toggle)
        {
            button.interactable = toggle;
            // Turning off raycastTarget as well keeps the image from catching pointer events while
            // the item is not interactable.
            button.image.raycastTarget = toggle;
        }

        public void ShowAwardText(GameObject prefabObj,string text, Vector3 location, Color color)
        {

            GameObject _instance = CoinAnimator.ShowTextFloatEffect(prefabObj, transform, text, 1f, location, Vector3.one, color);

            // The spawned text's canvas goes on the "UI" sorting layer at order 4 so it draws over
            // the scene.
            _instance.GetComponent<Canvas>().sortingLayerName = "UI";
            _instance.GetComponent<Canvas>().sortingOrder = 4;
     
        }

        public void ResetLevel()
        {
            gameObject.SetActive(true);
            foundAnimation.Play("HiddenObjectFoundReset", 0, 0f);
            ToggleItemInteractable(false);

        }
    }
}
