/*
 * Debug component that receives the game flow state machine through field injection. Outside the
 * editor, Awake destroys the component straight away, so it only remains in editor sessions.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.Installers;
using Zenject;
using UnityEngine;

namespace Games.SlotsProductionKit.Scripts.Raltero.Slots.Debug.StateMachine
{
    public class DebugRunningGraphs : MonoBehaviour
    {
        GenericGameStateInstaller _stateModuleInstaller;
        MasterInstaller masterInstallerGO;

        [Inject]
        public GameFlowFSMWithoutEnum _fsm;
        
        void Awake() {
            if (!Application.isEditor) {
                Destroy(this);
            }
        }
        
        
        public void ShowCurrentStateMachine() {
        }
        
        public void ShowCurrentSequence()
        {
        }
    }
}
