/*
 * Drives the decorative options dialog. After the base init it hooks both buttons. On each show it
 * hides every image in both lists and shows the one for the current level. A click plays a sound,
 * dispatches an OptionsVO with the level and option 1 or 2, then removes the current dialog.
 */
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class DecorativeOptionsDialogMediator : DialogSceneViewMediator
	{
		#region Properties

		private DecorativeOptionsDialog _view;

		[Inject]
		public DecorativeOptionsDialog view
		{
			get { return _view; }
			set
			{
				_view = value;
				// Keeps the base mediator's view pointing at the same object as this typed view.
				base.view = _view;
			}
		}

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;

		[Inject]
		private DialogManager dialogManager;

		[Inject]
		public OnSelectDecorativeOption optionsSignal { get; set; }

		[Inject]
		public MetaHiddenObjectModel model { get; set; }

		#endregion Properties

		#region Methods

		public override void OnInit ()
		{
			base.OnInit ();
			view.option1.onClick.AddListener (OnSelectOption1);
			view.option2.onClick.AddListener (OnSelectOption2);
		}

		private void ResetAll ()
		{
			foreach (var v in view.options1)
				v.gameObject.SetActive (false);

			foreach (var v in view.options2)
				v.gameObject.SetActive (false);
		}

		protected override void OnShow ()
		{
			base.OnShow ();
			ResetAll ();
			// Levels are 1-based, so level 3 shows index 2 in each list. currentLevel outside 1 to
			// the list length throws.
			view.options1 [model.currentLevel - 1].gameObject.SetActive (true);
			view.options2 [model.currentLevel - 1].gameObject.SetActive (true);
		}

		private void OnSelectOption1 ()
		{
			commonGameObjectRefs.GetAudioController ().PlaySound ("SFX_DecorativeSelected");
			optionsSignal.Dispatch (new OptionsVO (model.currentLevel, 1));
			RemovePopup ();
		}

		private void OnSelectOption2 ()
		{
			commonGameObjectRefs.GetAudioController ().PlaySound ("SFX_DecorativeSelected");
			optionsSignal.Dispatch (new OptionsVO (model.currentLevel, 2));
			RemovePopup ();
		}

		private void RemovePopup ()
		{
			dialogManager.RemoveCurrent ();
		}

		#endregion Methods
	}
}
