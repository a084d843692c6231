/*
 * Turns a pointer click on this object into an OnClickSignal dispatch carrying the screen position
 * where the press began.
 */
using UnityEngine.EventSystems;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class ClickHandler : VBSceneMonoBehaviour, IPointerClickHandler
    {
        private OnClickSignal onClick;

        [Inject]
        public OnClickSignal onClickSignal
        {
            get; set;
        }

        /// <summary>
        /// Must run before clicks arrive, because OnPointerClick reads the copied field rather than
        /// the injected property.
        /// </summary>
        public override void Init()
        {
            base.Init();
            onClick = onClickSignal;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Dispatch(eventData.pressPosition);
        }
    }
}
