/*
 * Steps through tutorial popups one at a time, using the FTUEDialogVO that OnLoad casts from vo,
 * so OnLoad must run before Show. Each popup gets a blocker and passes its actions to
 * ExecuteAction. The blocker is either sized to a highlighted child of GetParentGameObject or
 * covers the full screen. Subclasses call ShowNext once an action's condition is met, which
 * advances the index and closes the dialog after the last popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
	public class FTUEDialog : DialogView
	{
		public CommonGameObjectRefs commonGameObjectRefs;
		public DialogManager dialogManager;

		/// <summary>
		/// Indexed in step with _vo.popups, so entry i of both describes the same popup.
		/// </summary>
		public List<GameObject> dialogs { get; set; }

		private FTUEDialogVO _vo = null;
		private int _index = 0;
		protected DialogAction _activeDialogAction = null;

		public int dialogIndex
		{
			get {
				return _index;
			}
		}

		public override void Show()
		{
			base.Show();
			SetNextPopupActive();
		}

		public override void Cleanup()
		{
			dialogs.Clear();
			dialogs = null;
			_activeDialogAction = null;
			dialogManager = null;
			base.Cleanup();
		}

		protected virtual GameObject GetParentGameObject()
		{
			return null;
		}

		/// <summary>
		/// The base GetParentGameObject returns null, so a popup with a highlight needs a subclass
		/// that overrides it.
		/// </summary>
		protected virtual void SetNextPopupActive()
		{
			dialogs[_index].SetActive(true);
			DialogHighlight highlight = _vo.popups[_index].highlight;
			if (highlight != null)
			{
				GameObject ParentGameObject = GetParentGameObject();
				GameObject rootGameObject = commonGameObjectRefs.GetRoot();
				string path = highlight.gameObject;
				GameObject targetGameObject = ParentGameObject.transform.Find(path).GetComponent<RectTransform>().gameObject;
				Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(rootGameObject.transform, targetGameObject.transform);
				RectTransform targetRectTransform = (RectTransform)targetGameObject.transform;
				// The blocker rect is placed at the target's center in root space and sized to the
				// target's own width and height.
				Rect blockerRect = new Rect(bounds.center.x, bounds.center.y, targetRectTransform.rect.width, targetRectTransform.rect.height);
				dialogManager.UpdateBlocker(blockerRect);
			}
			else
			{
				dialogManager.ShowFullScreenBlocker();
			}

			List<DialogAction> actions = _vo.popups[_index].actions;
			if (actions != null)
			{
				// The base ExecuteAction only stores the action, so when a popup lists several
				// actions the last one becomes _activeDialogAction.
				foreach(DialogAction action in actions)
				{
					ExecuteAction(action);
				}
			}
		}

		protected virtual void ExecuteAction(DialogAction action)
		{
			_activeDialogAction = action;
		}

		protected virtual void OnShowNext(string dialogRenderType)
		{
			// Overlay leaves earlier popups visible so they stack, Sequential hides the current
			// one, and any other type does neither.
			if(dialogRenderType == "Overlay")
			{

			}
			else if(dialogRenderType == "Sequential")
			{
				dialogs[_index].SetActive(false);
			}
		}

		protected void ShowNext()
		{
			OnShowNext(_vo.type);
			_index++;
			// With three popups, leaving index 2 makes _index 3, which fails this check and
			// removes the dialog.
			if (_index < dialogs.Count)
			{
				SetNextPopupActive();
			}
			else
			{
				CloseAndRemovePopup();
			}
		}

		protected void CloseAndRemovePopup()
		{
			dialogManager.RemoveCurrent();
		}

		public override void OnLoad()
		{
			base.OnLoad();
			_vo = (FTUEDialogVO)vo;
		}

		public override void OnUnload()
		{
			base.OnUnload();

			dialogs.Clear();
			Destroy(gameObject);
		}

		public override bool InitView()
		{
			base.InitView();
			return true;
		}

		public override void OnClick(Button sender)
		{
			Debug.Log(sender.name);
		}
	}
}
