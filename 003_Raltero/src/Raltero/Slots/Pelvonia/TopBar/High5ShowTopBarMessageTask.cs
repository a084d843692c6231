/*
 * Sequence task, named by its attribute, that forwards a configured top-bar message type to the
 * presenter. It completes as soon as the request is made, without waiting for the bar to show
 * anything.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.Pelvonia.TopBar
{
    [SPKTask("High5ShowTopBarMessage")]
    [SPKParameter("MessageType", typeof(High5TopBarMessageType))]
    public class High5ShowTopBarMessageTask:AbstractTask
    {
        private readonly IHigh5TopBarPresenter _high5TopBarPresenter;
        private readonly High5TopBarMessageType _type;
        public High5ShowTopBarMessageTask(IHigh5TopBarPresenter high5TopBarPresenter, High5TopBarMessageType type)
        {
            _high5TopBarPresenter = high5TopBarPresenter; 
            _type = type;
        }

        public override void Execute()
        {
            // The enum is passed on as its underlying integer. A member whose value is 2 becomes
            // ShowMessage(2).
            var messageType = (int) _type;
            _high5TopBarPresenter.ShowMessage(messageType);
            Complete();
        }
    }
}
