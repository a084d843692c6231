/*
 * Reports the start and completion of orchestrator tasks as ENGINEERING/TASK analytic events,
 * BEGIN and COMPLETE. Both handlers drop the signal unless the orchestrator's current state is one
 * of the states passed in at construction, so that array decides which phases are measured. Each
 * event carries the general datapoints plus the current state, the task name and the task GUID.
 * Completion also adds the task's duration.
 */
using System.Collections.Generic;
using System.Linq;
using Frame.Analytics;
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Analytics {

    public class EngineeringAnalyticsAggregator {
        private SignalBus _bus;
        private GeneralDataAnalyticsAggregator _generalDataAggregator;
        private IAnalyticsService _analyticsService;
        /// <summary>
        /// Matched by exact string equality against IOrchestrator.State. An empty array suppresses
        /// all task events.
        /// </summary>
        private string[] _statesToBeAnalyzed;
        private IOrchestrator _orchestrator;

        private const string EngineeringEventGroup = "ENGINEERING";
        private const string TaskEventCode = "TASK";

        public EngineeringAnalyticsAggregator(
            SignalBus signalBus,
            GeneralDataAnalyticsAggregator generalDataAnalyticsAggregator,
            IAnalyticsService analyticsService,
            IOrchestrator orchestrator,
            string[] statesToBeAnalyzed) {

            _bus = signalBus;
            _generalDataAggregator = generalDataAnalyticsAggregator;
            _analyticsService = analyticsService;
            _orchestrator = orchestrator;
            _statesToBeAnalyzed = statesToBeAnalyzed;

            _bus.Subscribe<TaskStartedSignal>(TaskStartedSignal);
            _bus.Subscribe<TaskCompletedSignal>(TaskCompletedSignal);
        }

        private void TaskStartedSignal(TaskStartedSignal signal) {
            // The state is read when each signal arrives. A task that starts in a tracked state
            // and completes after a state change therefore reports BEGIN without COMPLETE.
            if (!_statesToBeAnalyzed.Contains(_orchestrator.State)) return;
            var taskSignalData = CreateTaskSignalData(signal.Name);
            taskSignalData.Add("ui_element", signal.GUID);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(EngineeringEventGroup, TaskEventCode, "BEGIN",
                taskSignalData, false));
        }

        private void TaskCompletedSignal(TaskCompletedSignal signal) {
            if (!_statesToBeAnalyzed.Contains(_orchestrator.State)) return;
            var taskSignalData = CreateTaskSignalData(signal.Name);
            // The duration is passed through unchanged under load_ms, so its unit is whatever
            // TaskCompletedSignal.Duration holds.
            taskSignalData.Add("load_ms", signal.Duration);
            taskSignalData.Add("ui_element", signal.GUID);
            _analyticsService.ProcessAnalyticSignal(new AnalyticSignal(EngineeringEventGroup, TaskEventCode, "COMPLETE",
                taskSignalData, false));
        }

        private Dictionary<string, object> CreateTaskSignalData(string name) {
            // The general datapoints form the base map, and the task keys are added directly onto
            // it. from_where records the same state the filter just checked.
            var taskSignalData = _generalDataAggregator.GetGeneralDatapoints();
            taskSignalData.Add("from_where", _orchestrator.State);
            taskSignalData.Add("trigger", name);
            return taskSignalData;
        }
    }

}
