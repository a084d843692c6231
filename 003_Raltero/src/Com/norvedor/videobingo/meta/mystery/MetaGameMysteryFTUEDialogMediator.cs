/*
 * Handles the mystery first-time popup in two forms. On the character-selection screen, the close
 * button stores the typed name in the model, or "Detective Daub" when empty, and then removes the
 * popup. On the telegram screen, the view's name signal shows that stored name followed by a
 * comma, and unloading dispatches OnMetaFTUEPopupClosed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.norvedor.videobingo.meta;
using Zenject;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaGameMysteryFTUEDialogMediator : DialogSceneViewMediator
	{

		private MetaGameMysteryFTUEDialogView _view;
		[Inject]
		public MetaGameMysteryFTUEDialogView view
		{
			get { return _view; }
			set
			{
				_view = value;
				base.view = _view;
			}
		}

		[Inject]
		public OnMetaFTUEPopupClosed onFTUEPopupClosed { get; set; }

		[Inject]
		public MetaMysteryModel metaMysteryModel { get; set; }

		public override void OnInit()
		{
			base.OnInit();
			// The close button is optional; a listener is added only when it is assigned, and
			// Cleanup applies the same check.
			if (view.ButtonClose != null)
			{
				view.ButtonClose.onClick.AddListener(OnClick);
			}

			view.CharacterNameSignal.AddListener(SetCharacterName);
		}
		
		protected override void OnUnload()
		{
			base.OnUnload();
			// Only the telegram screen reports closing through this signal.
			if (view.metaFtueScreen == MetaGameMysteryFTUEDialogView.MetaFtueScreen.Telegram)
			{
				onFTUEPopupClosed.Dispatch();
			}
		}

		private void OnClick()
		{
			// The name is stored only on screens that have an input field.
			if (view.characterInputField != null)
			{
				if (string.IsNullOrEmpty(view.characterInputField.text))
                {
					metaMysteryModel.CharacterName = "Detective Daub";
				}
                else
                {
					metaMysteryModel.CharacterName = view.characterInputField.text;
				}
			}
			view.RemovePopup();
		}

		public void SetCharacterName()
        {
			view.CharacterName.text = metaMysteryModel.CharacterName + ",";
		}

		public override void Cleanup()
		{
			try
			{
				if (view.ButtonClose != null)
				{
					view.ButtonClose.onClick.RemoveListener(OnClick);
				}
				view.CharacterNameSignal.RemoveListener(SetCharacterName);
			}
			catch (Exception e)
			{
				VBLog.LogHandledException(new LogException("[MetagameFTUEDialogSceneMediator]: Cleanup: Error", e));
			}
			finally
			{
				base.Cleanup();
			}
		}
	}
}
