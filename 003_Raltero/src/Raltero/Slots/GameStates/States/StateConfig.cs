/*
 * Delegate that sets up a SequenceStateWithoutEnum, given a Zenject IInstantiator and a
 * TaskFactory.
 */
namespace Raltero.Slots.GameStates.States {
    public delegate void StateConfigMethod(SequenceStateWithoutEnum state, Zenject.IInstantiator instantiator, Raltero.Slots.Sequences.TaskFactory taskFactory);
}
