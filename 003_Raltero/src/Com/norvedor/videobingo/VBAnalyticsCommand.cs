/*
 * Turns the injected analytics data into an AnalyticEvent and sends it through the container
 * manager. The command does not call Release.
 */
#pragma warning disable 0108
using UnityEngine;
using Zenject;
using System.Collections.Generic;


namespace com.norvedor.videobingo
{
    public class VBAnalyticsCommand : VBCommand
    {
        [Inject]
        public IContainerManager containerManager;

        [Inject]
        public VbAnalyticDataVO eventVO { get; set; }

        public override void Execute()
        {
            PublishVBEvent(eventVO.eventType, eventVO.eventVerb, eventVO.eventData, eventVO.eventClass);
        }

        public void PublishVBEvent(AnalyticEventType eventType, AnalyticEventVerb eventVerb, Dictionary<string, object> eventData, AnalyticEventClass eventClass = null)
        {
            // A null event class falls back to AnalyticEventClass.Game.
            var evt = new AnalyticEvent(
                eventClass == null ? AnalyticEventClass.Game : eventClass,
                eventType, eventVerb, eventData);

            // eventData is given to the constructor and is then also passed to AddData.
            evt.AddData(eventData);

            PublishEvent(evt);
        }

        private void PublishEvent(AnalyticEvent evt)
        {
            containerManager.SendAnalyticEvent(evt);
        }

    }
}
