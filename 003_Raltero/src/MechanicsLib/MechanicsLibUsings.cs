// The helpers of this library are read by name throughout the slots without a using of their own.
global using MechanicsLib.GameObjectDescriptors;
global using MechanicsLib.Slots.AsteroidBelt;
