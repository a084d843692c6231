/*
 * Debug overlay that reads the task tree of a game-flow state machine's current state every frame
 * and shows it as label buttons, one list for running tasks and one for executed tasks. Nested
 * task sequences are flattened into prefixed names. It also keeps a text log of newly executed
 * tasks and state changes, which can be copied to the clipboard. It shows the reel stops of each
 * spin that the spin data provider reports. The log is replaced on every spin after the first, and
 * OnDestroy removes the spin event handler that Init subscribed.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Raltero.Slots.Debug
{
    public class DebugFSMPanel : MonoBehaviour
    {
        [SerializeField] private Text                      currentStateText;
        [SerializeField] private Text                      currentReelStops;
        [SerializeField] private DebugTaskInfoButton       taskInfoButtonPrefab;
        [SerializeField] private Transform                 executingTasksContainer;
        [SerializeField] private Transform                 executedTaskContainer;
        [SerializeField] private ForceReelsDebugView       forceReelsButtonView;

        /// <summary>
        /// Name of the last state shown; because it starts empty, the first state seen is reported
        /// as " -&gt; Name".
        /// </summary>
        private                  string                    previousState         = "";
        /// <summary>
        /// Comma-joined stops of the latest spin, kept so that CopyReelStops can pass them on.
        /// </summary>
        private                  string latestReelStopsString = "";
        private StringBuilder     executedTasksLog      = new StringBuilder();
        private ISpinDataProvider spinDataProvider;
        private GameFlowFSMWithoutEnum fsm;
        bool firstSpin = true;

        /// <summary>
        /// Executed names from the previous frame, compared with the new ones to decide what to
        /// append to the log.
        /// </summary>
        private List<string> LatestExecutedTasks = new List<string>();

        [Inject]
        private void Init(DebugStateMachinePanelPM pm, ISpinDataProvider spinDataProvider, GameFlowFSMWithoutEnum fsm)
        {
            this.fsm = fsm;
            this.spinDataProvider                  = spinDataProvider;
            // Matched by the unsubscription in OnDestroy, so the provider drops this handler when
            // the panel is destroyed.
            spinDataProvider.SpinDataUpdated += OnSpinDataUpdated;
        }

        private void OnSpinDataUpdated()
        {
            // the executed task log is cleared on every spin except the first one
            if (!firstSpin)
            {
                // A fresh builder limits the log to the current spin; on the first spin, whatever
                // was logged before it is kept.
                executedTasksLog = new StringBuilder();
            }

            firstSpin = false;
            ShowReelStops();
        }

        public void Update()
        {
            var executedTasks = new List<string>();
            // Executed names are gathered first because the running pass below also adds the
            // finished children of still-running sequences to the same list.
            GatherExecutedTaskNames(fsm.State.GetExecutedTasks(), "", ref executedTasks);
            var runningTasks = new List<string>();
            GatherRunningTaskNames(fsm.State.GetRunningTasks(), "", ref runningTasks, ref executedTasks);
            // Runs before LatestExecutedTasks is overwritten, so the comparison is against the
            // previous frame.
            SaveNewExecutedTasksToLog(executedTasks);
            LatestExecutedTasks = executedTasks;
            ShowCurrentState();
            ShowRunningTasks(runningTasks);
            ShowExecutedTasks(executedTasks);
        }

        private void SaveNewExecutedTasksToLog(List<string> executedTasks)
        {
            //only log new executed tasks
            if (executedTasks.Count > LatestExecutedTasks.Count)
            {
                // Except yields distinct names that were absent from the previous frame, so
                // repeats and names already present are not logged again; nothing is logged in a
                // frame where the count did not grow.
                var newTasks = executedTasks.Except(LatestExecutedTasks);
                foreach (var task in newTasks)
                {
                    executedTasksLog.AppendLine(task);
                }
            }
        }

        private void ShowExecutedTasks(List<string> executedTasks)
        {
            // clean previous buttons
            foreach (Transform child in executedTaskContainer)
            {
                // Destroy takes effect at the end of the frame, and both lists are rebuilt from
                // scratch every frame.
                Destroy(child.gameObject);
            }

            CreateButtons(executedTasks, executedTaskContainer);
        }

        private void ShowRunningTasks(List<string> currentRunningTaskNames)
        {
            // clean previous buttons
            foreach (Transform child in executingTasksContainer)
            {
                Destroy(child.gameObject);
            }

            CreateButtons(currentRunningTaskNames, executingTasksContainer);
        }

        private void ShowReelStops()
        {
            //add last reelstops
            if (spinDataProvider.GetReelStops() != null)
            {
                // For stops 3, 17 and 0 this gives "3,17,0" and the label reads "Stops: 3,17,0";
                // when the provider returns null, the previous stops stay on screen.
                latestReelStopsString =
                    string.Join(",", spinDataProvider.GetReelStops().Select(i => i.ToString()).ToArray());
                currentReelStops.text = $"Stops: {latestReelStopsString}";
            }
        }

        public void CopyReelStops()
        {
            // Hands the last shown stops to the force-reels view; before any spin has been shown,
            // this is an empty string.
            forceReelsButtonView.SetCustomReelStops(latestReelStopsString);
        }

        private void ShowCurrentState()
        {
            // Runs only when the state name differs from the last one, so the header, the
            // transition label and the log separator are written once per change.
            if (fsm != null && fsm.State.Name != previousState)
            {
                currentStateText.text = $"State: {fsm.State.Name}";
                var transitionButton = Instantiate(taskInfoButtonPrefab);
                transitionButton.label = $"{previousState} -> {fsm.State.Name}";
                transitionButton.transform.SetParent(executingTasksContainer, false);
                previousState = fsm.State.Name;
                
                //save state names in logs
                executedTasksLog.AppendLine($"-------------------------------");
                executedTasksLog.AppendLine($"STATE: {fsm.State.Name}");
                executedTasksLog.AppendLine($"-------------------------------");
            }
        }

        public void CopyExecutedTaskLogToClipboard()
        {
            GUIUtility.systemCopyBuffer = executedTasksLog.ToString();
        }

        #region Create Buttons

        private void CreateButtons(List<string> currentRunningTaskNames, Transform container)
        {
            foreach (var taskName in currentRunningTaskNames)
            {
                var button = Instantiate(taskInfoButtonPrefab);
                // With false, the button keeps the prefab's local position, rotation and scale
                // under the container instead of keeping its world placement.
                button.transform.SetParent(container, false);
                button.label = taskName;
            }
        }

        #endregion Create Buttons

        #region Debug Task Names

        private void GatherRunningTaskNames(IEnumerable<ITask> runningTasks, string prefix,
            ref List<string> currentRunningTaskNames, ref List<string> currentExecutedTaskNames)
        {
            foreach (var task in runningTasks)
            {
                // A sequence adds no name of its own: its running children are listed as running
                // and its finished children as executed, each prefixed with the sequence's type
                // name.
                if (task is TaskSequence sequenceTask)
                {
                    var hashset = sequenceTask.GetRunningTasks();
                    var executedTasks = sequenceTask.GetExecutedTasks();

                    GatherRunningTaskNames(hashset, task.GetType().Name + " - ", ref currentRunningTaskNames,
                        ref currentExecutedTaskNames);
                    GatherExecutedTaskNames(executedTasks, task.GetType().Name + " - ", ref currentExecutedTaskNames);
                }
                else
                {
                    var taskname = GetTaskName(task);
                    // The "{0} {1}" format turns a top-level task Spin into " Spin" and a child of
                    // sequence Seq into "Seq -  Spin"; only the nearest enclosing sequence is
                    // named, because the prefix is replaced rather than extended.
                    currentRunningTaskNames.Add(string.Format("{0} {1}", prefix, taskname));
                }
            }
        }

        private void GatherExecutedTaskNames(IEnumerable<ITask> executedTasks, string prefix,
            ref List<string> currentExecutedTasks)
        {
            foreach (var task in executedTasks)
            {
                if (task is TaskSequence taskSequence)
                {
                    var hashset = taskSequence.GetExecutedTasks();
                    // A sequence in the executed list is searched only for finished children; its
                    // running children are not read.
                    GatherExecutedTaskNames(hashset, task.GetType().Name + " - ", ref currentExecutedTasks);
                }
                else
                {
                    var taskname = GetTaskName(task);
                    currentExecutedTasks.Add(string.Format("{0} {1}", prefix, taskname));
                }
            }
        }

        private static string GetTaskName(ITask task)
        {
            // A generic type's Name carries an arity suffix such as "`1", so a generic task is
            // shown by its first type argument instead; for example, a task of type Wrapper<Spin>
            // appears as "Spin".
            if (task.GetType().GetGenericArguments().Length == 0)
            {
                return task.GetType().Name;
            }

            return task.GetType().GetGenericArguments()[0].Name;
        }

        #endregion Debug Task Names

        private void OnDestroy()
        {
            // Null only if Init never ran, in which case there is nothing to unsubscribe.
            if (spinDataProvider != null)
            {
                spinDataProvider.SpinDataUpdated -= OnSpinDataUpdated;
            }
            spinDataProvider = null;
            // After this the log is null, so copying it to the clipboard cannot be used on this
            // instance again.
            executedTasksLog.Clear();
            executedTasksLog = null;
            fsm = null;
        }
    }
}
