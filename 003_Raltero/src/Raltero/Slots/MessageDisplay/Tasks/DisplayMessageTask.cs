/*
 * Sequence task that shows the built message as plain text, together with the serializable config
 * that names the target view, the template and the ordered arguments that fill it.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.MessageDisplay.Tasks
{
    [SPKTask("DisplayMessage", Description="Will display a message to a MessageDisplayPresenter specified by id")]
    [SPKParameter("Config", typeof(DisplayMessageVO))]
    public class DisplayMessageTask : BaseDisplayMessageTask
    {
        public DisplayMessageTask(DisplayMessageVO displayMsgVo, 
            IMessageDisplayExecutor messageDisplayExecutor, 
            IFreeSpinsModel freeSpinsModel, 
            IWinDataProvider winDataProvider) : base(
            displayMsgVo, messageDisplayExecutor, freeSpinsModel, winDataProvider)
        {
        }

        protected override void DisplayMessage(string id, string message)
        {
            _messageDisplayExecutor.Show(message, id);
        }
    }
    
    /// <summary>
    /// Order matters in this config: entry n of arguments supplies placeholder {n} in message.
    /// </summary>
    [Serializable]
    public class DisplayMessageVO
    {
        [SerializeField]
        public string id;
        
        [SerializeField]
        public string message;

        /// <summary>
        /// Starts empty, so a config with no arguments leaves the template text as it is.
        /// </summary>
        [SerializeField]
        public List<MessageArgument> arguments = new List<MessageArgument>();
    }
    
}
