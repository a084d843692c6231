/*
 * Scene installer whose inspector-assigned serialized state machine is passed as the constructor
 * argument of GameStateMachineInstaller.
 */
using Frame.Orchestration.Serializable;
using UnityEngine;
using Zenject;

namespace Frame.Orchestration.StateMachine
{
    public class GameStateMachineMonoInstaller : MonoInstaller
    {
        [SerializeField] private SerializableStateMachine _serializableStateMachine;
        
        public override void InstallBindings()
        {
            Container.Install<GameStateMachineInstaller>(new object[] {_serializableStateMachine});
        }
    }
}
