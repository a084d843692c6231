/*
 * Turns the toolbar's Notify calls into OpenedEvent, ClosedEvent and BackButtonPressedEvent. Each
 * event starts with an empty delegate, so a Notify call with no subscribers does nothing instead
 * of throwing. HasBalanceWidget is only stored, from the constructor or its setter.
 */
using System;
using Modules.Toolbar.Scripts;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Games
{
    public class InGameToolbarService :IInGameToolbarService
    {
        public bool HasBalanceWidget { get; set; }

        public event Action OpenedEvent = delegate {  };
        public event Action ClosedEvent = delegate {  };
        public event Action BackButtonPressedEvent = delegate {  };

        public InGameToolbarService(bool hasBalanceWidget = false )
        {
            HasBalanceWidget = hasBalanceWidget;
        }

        public void NotifyOpened()
        {
            OpenedEvent();
        }

        public void NotifyClosed()
        {
            ClosedEvent();
        }

        public void NotifyBackButtonPressed()
        {
            BackButtonPressedEvent();
        }
    }
}
