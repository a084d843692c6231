/*
 * Holds an inspector-editable list of configuration installers and, when the context installs,
 * runs each non-null one into this installer's container. SetConfig, GetConfig, ContainsConfig and
 * RemoveConfig treat the list as keyed by each entry's exact runtime type.
 */
using System;
using System.Collections.Generic;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.Installers;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Installers
{
    public class MasterInstaller : MonoInstaller
    {
        [SerializeField]
        private List<SPKConfigurationInstaller> configs = new List<SPKConfigurationInstaller>();

        public void SetConfig(SPKConfigurationInstaller config)
        {
            // The first entry of the same exact type is removed and the new one appended, so order
            // changes: [A, B] with SetConfig(A') becomes [B, A']. A null config is ignored.
            if (config != null)
            {
                configs.Remove(GetConfig(config.GetType()));
                configs.Add(config);
            }
        }

        public SPKConfigurationInstaller GetConfig(Type configurationsKey)
        {
            if (configurationsKey == null)
            {
                return null;
            }

            // Matching is by exact type, so a subclass instance does not match a key of its base
            // type; null entries are skipped.
            return configs.Find(config => config != null && config.GetType() == configurationsKey);
        }

        public bool ContainsConfig(Type configurationsKey)
        {
            if (configurationsKey == null)
            {
                return false;
            }

            return GetConfig(configurationsKey) != null;
        }

        public void RemoveConfig(Type configurationsKey)
        {
            configs.Remove(GetConfig(configurationsKey));
        }

        public override void InstallBindings()
        {
            foreach (SPKConfigurationInstaller config in configs)
            {
                if (config != null)
                {
                    // Injected first so each configuration's Container is filled before its
                    // InstallBindings uses it.
                    Container.Inject(config);
                    config.InstallBindings();
                }
            }
        }
    }
}
