/*
 * Dialog view for the mystery first-time popup; metaFtueScreen tells the mediator which form this
 * is. Load raises CharacterNameSignal only when a CharacterName text is assigned, letting the
 * mediator fill it in. RemovePopup closes the current dialog through the injected DialogManager.
 * Hide also deactivates the object after the base hide.
 */
using com.norvedor.videobingo.zenject;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaGameMysteryFTUEDialogView : DialogSceneView
	{
		[Inject] DialogManager dialogManager;
        public Button ButtonClose;
        [Header("Applicable for CharacterSelection")]
        public InputField characterInputField;
        [Header("Applicable for TeleGram")]
        public Text CharacterName;
        public Signal CharacterNameSignal = new Signal();
        public MetaFtueScreen metaFtueScreen;

		public enum MetaFtueScreen
		{
			CharacterSelction,
			Telegram
		}

        public void RemovePopup()
		{
			dialogManager.RemoveCurrent();
		}

		public override void Load()
		{
			base.Load();
			if (CharacterName != null)
            {
				CharacterNameSignal.Dispatch();
            }
		}

		public override void Hide()
		{
			base.Hide();
			gameObject.SetActive(false);
        }
    }
}
