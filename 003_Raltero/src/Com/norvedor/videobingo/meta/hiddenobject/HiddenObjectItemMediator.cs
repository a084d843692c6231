using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    /// <summary>
    /// Mediator for one tappable hidden object in the room; it pairs the object with its sidebar
    /// entry and reports when the last active object is found.
    /// </summary>
    public class HiddenObjectItemMediator : VBSceneMediator
    {
        private HiddenObjectItemView _view;

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        private MetaObjectInfo _objectInfo;

        [Inject]
        public HiddenObjectItemView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public MetaHiddenObjectAssets assetManager { get; set; }

        [Inject]
        public OnHiddenObjectClick onHiddenObjectClickSignal { get; set; }

        [Inject]
        public ShowSidebarItem showSidebarItem { get; set; }

        [Inject]
        public LevelCompleteSignal levelCompleteSignal { get; set; }

        [Inject]
        public ResetHiddenObjectLevel resetHiddenObjectLevel { get; set; }

        /// <summary>
        /// Subscribes to the level reset signal so the view can replay its reset animation and be
        /// disabled again.
        /// </summary>
        public override void OnInit()
        {
            base.OnInit();
            view.InitView();

            resetHiddenObjectLevel.AddListener(ResetLevel);
        }

        public override void Cleanup()
        {
            try
            {
                view.button.onClick.RemoveListener(OnHiddenObjectClicked);
                resetHiddenObjectLevel.RemoveListener(ResetLevel);

                base.Cleanup();
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectItemMediator]: Cleanup: Error", e));
            }
        }

        /// <summary>
        /// The click listener is added on every call, so a mediator reused from a pool gains one
        /// more listener per InitItem unless Cleanup ran in between.
        /// </summary>
        public void InitItem(MetaObjectInfo objectInfo)
        {
            _objectInfo = objectInfo;
            view.button.onClick.AddListener(OnHiddenObjectClicked);

            view.ToggleItemInteractable(true);

            //make sure object is active(if reactivated from pooling)
            view.ToggleItem(true);
        }

        public void HideItem()
        {
            view.ToggleItem(false);
        }

        /// <summary>
        /// Registering in activeObjectsInLevel is what makes this object count toward level
        /// completion; queued objects join only when they reach the sidebar.
        /// </summary>
        public void InitSidebarItem()
        {
            model.activeObjectsInLevel.Add(this.gameObject);
            showSidebarItem.Dispatch(_objectInfo);
        }

        /// <summary>
        /// The order matters here: the object is removed from activeObjectsInLevel before the count
        /// check, so only the final click sees zero.
        /// </summary>
        private void OnHiddenObjectClicked()
        {
            view.OnHiddenObjectClicked();

            //add to model for save
            model.AddRevealedObject(new RevealedObject(view.id));

            //signal to the sidebar item mediator
            onHiddenObjectClickSignal.Dispatch(view.id);

            //get award for object and display visual for it
            string outcomeText = string.Format("{0}", _objectInfo.award);
            // The float text takes its colour from the prefab's own Text, so restyling the prefab
            // changes the award colour too.
            var prefabObj = assetManager.References.GetPrefabByName("PfHiddenObjectFloatText");
            Color objTextColor = prefabObj.GetComponentInChildren<Text>().color;
            view.ShowAwardText(prefabObj, outcomeText, transform.position, objTextColor);
            commonGameObjectRefs.GetAudioController().PlaySound("SFX_HiddenObjectFound", false);

            model.activeObjectsInLevel.Remove(this.gameObject);
            CheckIfLastHiddenObject();

        }

        // since we are not processing the game results or making a server call here, and we don't need to immediately update the outcome.
        // we will check if its the last object and if it is, we will initiate a levelcompleted signal that will trigger the levelresults dialog
        // and the server call etc.
        private void CheckIfLastHiddenObject()
        {
            if (model.activeObjectsInLevel.Count == 0)
            {
                levelCompleteSignal.Dispatch();
            }
        }

        private void ResetLevel()
        {
            view.ResetLevel();
        }
    }
}
