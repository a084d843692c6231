/*
 * Debug MonoBehaviour that streams the game-state machine and the current state's sequence to a
 * companion web app over HTTP. Start creates a short session id and shows it in the UI. The
 * Start/Stop methods toggle flags and open the companion's page in the browser. Update rebuilds
 * each enabled graph every frame and posts it only when its text differs from the last one sent.
 */
using System;
using System.Net;
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.States;
using Raltero.Slots.Sequences;
using ModestTree;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Debug.StateMachine
{
    public class DebugLiveGraphs : MonoBehaviour
    {
        private GenericGameStateInstaller _stateModuleInstaller;
        private global::Raltero.Slots.Installers.MasterInstaller masterInstallerGO;

        public InputField IpField;
        public InputField sessionIdText;
        
        [Inject] public GameFlowFSMWithoutEnum _fsm;

        private string previousStatesGraph = null;
        private string previousSequencesGraph = null;
        
        private bool isSequencesToggled = false;
        private bool isStatesToggled = false;
        
        private string sessionId;
        
        public void Start()
        {
            // The id is the first six characters of a new GUID; both the browser URLs and the
            // upload URLs end with it.
            sessionId = Guid.NewGuid().ToString().Substring(0,6);
            sessionIdText.text = sessionId;
        }

        public void StartSequences()
        {
            isSequencesToggled = true;
            Application.OpenURL("http://"+IpField.text+"/sequences/"+sessionId);
        }
    
        public void StopSequences()
        {
            isSequencesToggled = false;
        }
        
   
        public void StartStates()
        {
            isStatesToggled = true;
            Application.OpenURL("http://"+IpField.text+"/states/"+sessionId);
        }
    
        public void StopStates()
        {
            isStatesToggled = false;
        }
        
        void Update()
        {
            if(isSequencesToggled){
                SendSequenceGraphToCompanionApp();
            }
            if(isStatesToggled){
                SendStatesGraphToCompanionApp();
            }

        }

        private void SendSequenceGraphToCompanionApp()
        {
            // The cast requires the current state to be a SequenceStateWithoutEnum; any other
            // state type makes it throw while sequence streaming is on.
            var graph = SequenceGraphGenerator.GenerateSequenceGraph(
                ((SequenceStateWithoutEnum) _fsm.State).OnEntrySequence.SerializableSequence,
                _fsm.State.GetRunningTasks(),_fsm.State.GetExecutedTasks()).Build();

            // Comparing against the last sent text keeps unchanged frames from producing a POST.
            // The cache is updated before the upload, so a failed upload is not resent until the
            // graph changes.
            if (graph != previousSequencesGraph)
            {
                previousSequencesGraph = graph;

                var wc = new WebClient();
                wc.Headers[HttpRequestHeader.ContentType] = "text/plain";
                // UploadStringAsync returns at once, so Update does not wait for the companion app
                // to answer.
                wc.UploadStringAsync(new Uri("http://" + IpField.text + "/sendSequence" + "/"+sessionId), "POST", graph);
            }

        }

        private void SendStatesGraphToCompanionApp()
        {
            var graph = StateMachineGraphGenerator.GenerateStateMachineGraph(
                _fsm.SerializableStateMachine,
                _fsm.State.Name).Build();
            
            if (graph != previousStatesGraph)
            {
                previousStatesGraph = graph;
                
                var wc = new WebClient();
                wc.Headers[HttpRequestHeader.ContentType] = "text/plain";
                wc.UploadStringAsync(new Uri("http://" + IpField.text + "/sendStates"+ "/"+sessionId), "POST", graph);
            }

        }
    }
}
