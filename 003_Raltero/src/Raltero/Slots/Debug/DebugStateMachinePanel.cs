/*
 * Debug overlay that reads tasks and the current state name from an IGameStateMachine component on
 * a serialized GameObject. Every frame it flattens the running and executed task trees into
 * tab-indented names, rebuilds the two button lists, and appends newly executed tasks and state
 * changes to a log that can be copied to the clipboard. It also refreshes the reel stops shown
 * after each spin, and the log is replaced on every spin after the first.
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
    public class DebugStateMachinePanel : MonoBehaviour
    {
        [SerializeField] private Text                      currentStateText;
        [SerializeField] private Text                      currentReelStops;
        /// <summary>
        /// Must carry a component that implements IGameStateMachine; Init looks it up once.
        /// </summary>
        [SerializeField] private GameObject                stateMachineGO;
        [SerializeField] private DebugTaskInfoButton       taskInfoButtonPrefab;
        [SerializeField] private Transform                 executingTasksContainer;
        [SerializeField] private Transform                 executedTaskContainer;
        [SerializeField] private ForceReelsDebugView       forceReelsButtonView;

        private                  string                    previousState         = "";
        private                  string latestReelStopsString = "";
        private StringBuilder     executedTasksLog      = new StringBuilder();
        private ISpinDataProvider spinDataProvider;
        private IGameStateMachine stateMachine;
        bool firstSpin = true;

        private List<string> LatestExecutedTasks = new List<string>();

        [Inject]
        private void Init(DebugStateMachinePanelPM pm, ISpinDataProvider spinDataProvider)
        {
            // GetComponent returns null when no such component is present, so this GameObject must
            // carry one before injection runs, because Update calls into it every frame.
            stateMachine = stateMachineGO.GetComponent<IGameStateMachine>();
            this.spinDataProvider                  = spinDataProvider;
            spinDataProvider.SpinDataUpdated += OnSpinDataUpdated;
        }

        private void OnSpinDataUpdated()
        {
            // the executed task log is cleared on every spin except the first one
            if (!firstSpin)
            {
                // Replaced on each spin except the first, so the log starts over for each spin and
                // keeps whatever came before the first one.
                executedTasksLog = new StringBuilder();
            }

            firstSpin = false;
            ShowReelStops();
        }

        public void Update()
        {
            var executedTasks = new List<string>();
            // Executed names are gathered first because the running pass below adds the finished
            // children of running sequences to the same list.
            GatherExecutedTaskNames(stateMachine.GetExecutedTasks(), "", ref executedTasks);
            var runningTasks = new List<string>();
            GatherRunningTaskNames(stateMachine.GetCurrentRunningTasks(), "", ref runningTasks, ref executedTasks);
            // Compares against last frame's names before they are overwritten on the next line.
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
                // Except drops names already seen last frame and collapses repeats; nothing is
                // logged unless the count grew.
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
                // Destroy takes effect at the end of the frame, and the list is rebuilt from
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
                // For stops 3, 17 and 0 this gives "3,17,0"; when the provider returns null, the
                // previous stops stay on screen.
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
            // States are compared by name as strings, so only a change of name writes the header,
            // the transition button and the log separator.
            if (stateMachine != null && stateMachine.GetCurrentState() != previousState)
            {
                currentStateText.text = $"State: {stateMachine.GetCurrentState()}";
                var transitionButton = Instantiate(taskInfoButtonPrefab);
                transitionButton.label = $"{previousState} -> {stateMachine.GetCurrentState()}";
                // Without a second argument, SetParent keeps the button's world placement and
                // adjusts its local values under the container.
                transitionButton.transform.SetParent(executingTasksContainer);
                previousState = stateMachine.GetCurrentState();
                
                //save state names in logs
                executedTasksLog.AppendLine($"-------------------------------");
                executedTasksLog.AppendLine($"STATE: {stateMachine.GetCurrentState()}");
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
                // Same parenting rule as above: world placement is kept and local values adapt to
                // the container.
                button.transform.SetParent(container);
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
                if (task is TaskSequence sequenceTask)
                {
                    var hashset        = sequenceTask.GetRunningTasks();
                    var executedTasks = sequenceTask.GetExecutedTasks();

                    // Children get a tab, the sequence type name and "-", as in "\tSeq-Spin"; a
                    // deeper child shows only its nearest sequence, because the prefix is replaced
                    // rather than extended.
                    GatherRunningTaskNames(hashset, "\t" + task.GetType().Name + "-", ref currentRunningTaskNames,
                        ref currentExecutedTaskNames);
                    GatherExecutedTaskNames(executedTasks, "\t" + task.GetType().Name + "-",
                        ref currentExecutedTaskNames);
                }
                else
                {
                    var taskname = GetTaskName(task);
                    // Top-level tasks have an empty prefix, so they appear as the bare type name.
                    currentRunningTaskNames.Add(prefix + taskname);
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
                    // A sequence in the executed list is searched only for finished children.
                    GatherExecutedTaskNames(hashset, "\t" + task.GetType().Name + "-", ref currentExecutedTasks);
                }
                else
                {
                    var taskname = GetTaskName(task);
                    currentExecutedTasks.Add(prefix + taskname);
                }
            }
        }

        private static string GetTaskName(ITask task)
        {
            // A generic type's Name carries an arity suffix such as "`1", so a generic task is
            // shown by its first type argument instead.
            if (task.GetType().GetGenericArguments().Length == 0)
            {
                return task.GetType().Name;
            }

            // For example, a task of type Wrapper<Spin> is shown as "Spin".
            return task.GetType().GetGenericArguments()[0].Name;
        }

        #endregion Debug Task Names
    }
}
