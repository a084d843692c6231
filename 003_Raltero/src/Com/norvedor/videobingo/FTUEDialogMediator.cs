/*
 * Gives its FTUEDialog the injected dialog manager and shared object references, which the view
 * needs for blockers and closing, and initializes the view on register. Subclass mediators push
 * their own views up through this view setter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace com.norvedor.videobingo
{
	public class FTUEDialogMediator : DialogMediator
	{
		private FTUEDialog _view;
		public FTUEDialog view
		{
			set
			{
				_view = value;
				base.view = _view;

			}
			get
			{
				return _view;
			}
		}


		[Inject]
		protected DialogManager dialogManager;

		[Inject]
		private CommonGameObjectRefs commonGameObjectRefs;
		
		public override void OnRegister()
		{
			base.OnRegister();
			view.InitView();
		}

		public override void OnInit()
		{
			view.dialogManager = dialogManager;
			view.commonGameObjectRefs = commonGameObjectRefs;
		}
	}
}
