/*
 * A tappable map location that turns pointer presses into Clicked or LongPressed signals and shows
 * exactly one of three state objects. A press starts a 0.5 s timer; releasing earlier dispatches
 * Clicked, while holding past it dispatches LongPressed and suppresses the click on release.
 * Pointer down and up are also passed to the parent hierarchy. Two static materials are shared by
 * all instances and set by ProgressionMapMediator.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace com.norvedor.videobingo.meta.collection1
{
    public class MapLocationView : VBSceneView, IPointerUpHandler, IPointerDownHandler , IPointerEnterHandler
    {
        public enum ENUM_LOCATION_STATUS
        {
            LOCKED,
            UNLOCKED,
            COMPLETED
        }
        
        public int id;
        public GameObject LockedObj;
        public GameObject UnlockeObj; 
        public GameObject CompletedObj;

        internal zenject.Signal Clicked;
        internal zenject.Signal LongPressed;

        static readonly float LONGPRESS_DURATION = 0.5f;

        bool _isLongPressed;
        bool _isClicked;
        int _pressCount;

        /// <summary>
        /// Static, so one assignment serves every location, and any instance's Cleanup clears them
        /// for all.
        /// </summary>
        static Material _normalMaterial;
        static Material _tintMaterial;

        /// <summary>
        /// Recreates both signals, so listeners must be added after this call; all state objects
        /// start hidden until UpdateObjectState runs.
        /// </summary>
        public override bool InitView()
        {
            Clicked = new zenject.Signal();
            LongPressed = new zenject.Signal();
            _isLongPressed = false;
            _isClicked = false;
            if (LockedObj != null)
            {
                LockedObj.SetActive(false);
            }

            if (UnlockeObj != null)
            {
                UnlockeObj.SetActive(false);
            }
            if (CompletedObj != null)
            {
                CompletedObj.SetActive(false);
            }
            return base.InitView();
        }

        internal static void SetNormalMaterial(Material mat)
        {
            _normalMaterial = mat;
        }
        internal static void SetTintMaterial(Material mat)
        {
            _tintMaterial = mat;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.pointerUpHandler);// Otherwise its hit cans register problems

            // Example: release at 0.3 s sets _isClicked, so the timer callback at 0.5 s does
            // nothing; a release after a long press dispatches nothing.
            if (!_isLongPressed)
            {
                
                _isClicked = true;
                Clicked.Dispatch();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.pointerDownHandler); // Otherwise its hit cans register problems

            // Flags are reset on every press; the delayed check is not cancelled on release, so
            // _isClicked stops it from firing, and a check left over from an earlier press is ignored.
            _isLongPressed = false;
            _isClicked = false;
            int pressId = ++_pressCount;
            LeanTween.delayedCall(LONGPRESS_DURATION, () => { if (pressId == _pressCount) checkLongPress(); });
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }
        void ShowHowerInfo(){
            LongPressed.Dispatch();
        }
        /// <summary>
        /// Runs from the delayed call only for the latest press, firing LongPressed unless that
        /// press already ended as a click.
        /// </summary>
        void checkLongPress()
        {
            if (!_isClicked)
            {
                
                _isLongPressed = true;
                LongPressed.Dispatch();
            }
        }

        /// <summary>
        /// Null objects are skipped; the rest are active only when they match state, e.g. COMPLETED
        /// hides LockedObj and UnlockeObj.
        /// </summary>
        public void UpdateObjectState(ENUM_LOCATION_STATUS state)
        {
            if (LockedObj != null)
            {
                LockedObj.SetActive(state == ENUM_LOCATION_STATUS.LOCKED);
            }

            if(UnlockeObj != null)
            {
                UnlockeObj.SetActive(state == ENUM_LOCATION_STATUS.UNLOCKED);
            }

            if(CompletedObj != null)
            {
                CompletedObj.SetActive(state == ENUM_LOCATION_STATUS.COMPLETED);
            }
        }
       

        /// <summary>
        /// Clears references and the shared static materials; base.Cleanup runs from finally even
        /// if this throws.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                _normalMaterial = null;
                _tintMaterial = null;
                LockedObj = null;
                UnlockeObj = null;
                CompletedObj = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MapLocationView]: Cleanup: Error", e));
                Debug.LogException(e);
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
