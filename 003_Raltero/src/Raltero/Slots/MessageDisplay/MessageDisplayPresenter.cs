/*
 * Routes text to message views by string id. Views register under a unique, non-empty id, and a
 * bad registration throws. Show, Clear and ShowWithIcons look up the view and forward the call. On
 * an empty or unknown id they only log an error and return. Ids are matched exactly and
 * case-sensitively by the default dictionary comparer.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.MessageDisplay.Exceptions;
using Raltero.Slots.MessageDisplay.Views;
using Raltero.Slots.Messages;
using UnityEngine;

namespace Raltero.Slots.MessageDisplay
{
    public class MessageDisplayPresenter : IMessageDisplayPresenter, IMessageDisplayExecutor
    {
        /// <summary>
        /// Holds one view per id. Registering the same id a second time throws instead of replacing
        /// the first view.
        /// </summary>
        private Dictionary<string, IMessageDisplayView> _views =
            new Dictionary<string, IMessageDisplayView>();
        
        public void RegisterView(IMessageDisplayView messageDisplayView, string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                throw new NullMessageDisplayIdException("The message id is null or empty");
            }

            if (_views.ContainsKey(id))
            {
                throw new DuplicatedMessageDisplayIdException("The id = \""+id+"\" is already in use");
            }
            _views.Add(id, messageDisplayView);
        }

        /// <summary>
        /// Takes the message first and the id second, the reverse of the view-then-id order in
        /// RegisterView.
        /// </summary>
        public void Show(string message, string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                UnityEngine.Debug.LogErrorFormat("Invalid message view ID - cannot display text '{0}'", message);
                return;
            }

            IMessageDisplayView view = null;
            if (!_views.TryGetValue(id, out view))
            {
                UnityEngine.Debug.LogErrorFormat("There is no message view '{0}' - cannot display text '{1}'", id, message);
                return;
            }

            view.Show(message);
        }

        public void Clear(string id)
        {
            if (String.IsNullOrEmpty(id))
            {
                UnityEngine.Debug.LogErrorFormat("Invalid message view ID - cannot clear");
                return;
            }

            IMessageDisplayView view = null;
            if (!_views.TryGetValue(id, out view))
            {
                UnityEngine.Debug.LogErrorFormat("There is no message view '{0}' - cannot clear", id);
                return;
            }

            view.Clear();
        }

        /// <summary>
        /// The list is passed on as is, so a view that edits it changes the caller's list.
        /// MessageDisplayView reverses it in place.
        /// </summary>
        public void ShowWithIcons(string message, string id, List<string> iconsIds)
        {
            if (String.IsNullOrEmpty(id))
            {
                UnityEngine.Debug.LogErrorFormat("Invalid message view ID - cannot display text '{0}'", message);
                return;
            }

            IMessageDisplayView view = null;
            if (!_views.TryGetValue(id, out view))
            {
                UnityEngine.Debug.LogErrorFormat("There is no message view '{0}' - cannot display text '{1}'", id, message);
                return;
            }
            
            view.ShowWithIcons(message, iconsIds);
        }
    }
}
