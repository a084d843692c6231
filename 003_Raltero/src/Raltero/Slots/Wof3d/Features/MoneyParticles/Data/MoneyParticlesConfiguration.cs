/*
 * Serialized settings for the money particle view: one animator parameter name shared by all
 * spawners, and the list that pairs each spawner id with its spawner view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles.Data
{
    [Serializable]
    public class MoneyParticlesConfiguration
    {
        [SerializeField] private string _animationParameter;
        [SerializeField] private List<MoneyParticlesSpawnerConfiguration> _spawnerConfigs;

        public string AnimationParameter => _animationParameter;
        public List<MoneyParticlesSpawnerConfiguration> SpawnerConfigs => _spawnerConfigs;
    }
}
