/*
 * Drives the top bar's Animator from presenter requests by writing each index into its "message"
 * integer parameter.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Pelvonia.TopBar
{
    public class High5TopBarView : MonoBehaviour
    {
        private IHigh5TopBarPresenter _topBarPresenter;

        [Inject]
        public void Init(IHigh5TopBarPresenter topBarPresenter)
        {
            _topBarPresenter = topBarPresenter;

            topBarPresenter.MessageRequested += OnMessageRequested;
        }

        private void OnMessageRequested(int type)
        {
            // This needs an Animator on the same GameObject.
            GetComponent<Animator>().SetInteger("message", type);
        }
    }
}
