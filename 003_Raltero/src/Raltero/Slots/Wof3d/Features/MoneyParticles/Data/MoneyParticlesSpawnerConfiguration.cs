/*
 * Serialized pairing of a string id with one spawner view. MoneyParticlesView compares this id
 * with the ids it is asked to show or hide.
 */
using Raltero.Slots.Wof3d.Features.MoneyParticles.View;
using System;
using UnityEngine;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles.Data
{
    [Serializable]
    public class MoneyParticlesSpawnerConfiguration
    {
        [SerializeField] private string _spawnerId;
        [SerializeField] private MoneyParticlesSpawnerView _spawner;

        public string SpawnerId => _spawnerId;
        public MoneyParticlesSpawnerView Spawner => _spawner;
    }
}
