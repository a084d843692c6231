/*
 * Searches the spin's reel grid for a super stack, scanning left to right. A super stack is a run
 * of adjacent reels, each filled top to bottom by one symbol. Every reel to the left of the run
 * must contain that symbol or the configured wild. A run counts only if the config has an entry
 * for its symbol with a dimension matching its reel count. The prefab and clip are then taken from
 * the base or bonus variants, following the current spin record's bonus flag. The condition class
 * runs the same search as a yes/no check and discards the info.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Parsers;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.SuperStacks
{
    /// <summary>
    /// Each isMet call repeats the full grid search; nothing is cached between calls.
    /// </summary>
    [SPKCondition("HasSuperStack")]
    public class HasSuperStackCondition : Sequences.Conditions.ICondition
    {
        private readonly ISuperStacksDataProvider _provider;

        [Zenject.Inject]
        public HasSuperStackCondition(ISuperStacksDataProvider provider)
        {
            _provider = provider;
        }

        public bool isMet()
        {
            return _provider.TryGetSuperStackInfo(out _);
        }
    }

    /// <summary>
    /// Result of a successful search; on failure the provider returns null instead of a partly
    /// filled instance.
    /// </summary>
    public class SuperStackInfo
    {
        public string SymbolId;
        public int ReelIndexStart; // Reel start index
        public int ReelCount; // How long the super stack is (up to how many reel). There could be multiple combination of one reel index to multiple reel count
        public GameObject Prefab;
        public AudioClip AudioClip;
    }

    /// <summary>
    /// WildSymbolId lets a left-hand reel pass the left-side check; a null or empty id disables
    /// that. SuperStacks is searched in order and the first entry with a matching symbol wins.
    /// </summary>
    [Serializable]
    public class SuperStacksConfigVO
    {
        public string WildSymbolId;
        public SuperStackVO[] SuperStacks;
    }

    public class SuperStacksDataProvider : ISuperStacksDataProvider
    {
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly SuperStacksConfigVO _superStacksConfigVO;
        private readonly IHigh5SpinResult _high5SpinResult;
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public SuperStacksDataProvider(ISpinDataProvider spinDataProvider, SuperStacksConfigVO superStacksConfigVO, IHigh5SpinResult high5SpinResult)
        {
            _spinDataProvider = spinDataProvider;
            _superStacksConfigVO = superStacksConfigVO;
            _high5SpinResult = high5SpinResult;
        }

        public bool TryGetSuperStackInfo(out SuperStackInfo info)
        {
            // A fresh info is built on every call, and its ReelIndexStart doubles as the scan
            // cursor.
            info = new SuperStackInfo();
            List<List<string>> reelGrid = _spinDataProvider.GetReelGridSymbols();

            info.ReelIndexStart = 0;
            // Each pass finds one candidate run and either accepts it or jumps the cursor past it.
            while (info.ReelIndexStart < reelGrid.Count)
            {
                //Find index of first reel that fits super stack
                while (info.ReelIndexStart < reelGrid.Count)
                {
                    // Every reel needs at least one cell, because the uniformity test reads
                    // reel[0].
                    if (!IsSameSymbolsOnReel(reelGrid[info.ReelIndexStart]))
                    {
                        info.ReelIndexStart++;
                        continue;
                    }

                    break;
                }
                if (info.ReelIndexStart == reelGrid.Count)
                {
                    info = null;
                    return false;
                }

                // The run's symbol is whatever fills its first reel.
                info.SymbolId = reelGrid[info.ReelIndexStart][0];

                //Find out if the super stack is valid
                bool isValid = true;
                // A left-hand reel without the symbol or the wild ends the whole search rather
                // than trying a later run. Example: reels [A,W,B], [C,C,C], [C,C,C], [D,C,C] with
                // wild W give a start of 1, symbol C, and reel 0 passes through its W.
                for (int i = info.ReelIndexStart - 1; i >= 0; i--)
                {
                    if (ContainsSymbolOnReel(reelGrid[i], info.SymbolId) || ContainsSymbolOnReel(reelGrid[i], _superStacksConfigVO.WildSymbolId))
                        continue;

                    isValid = false;
                    break;
                }
                if (!isValid)
                {
                    info = null;
                    return false;
                }

                //Count for how many reels are the same
                info.ReelCount = 1;
                for (int i = info.ReelIndexStart + 1; i < reelGrid.Count; i++)
                {
                    if (IsReelFilledBySymbol(reelGrid[i], info.SymbolId) == false)
                    {
                        break;
                    }

                    info.ReelCount++;
                }

                //Check if the super stack is valid,
                //If the super stack is not valid, we move to check the next reel
                SuperStackVO superStackVO = GetSuperStackVO(_superStacksConfigVO.SuperStacks, info.SymbolId);
                if (superStackVO != null)
                {
                    SuperStackDimensionVO superStackDimensionVO = GetSuperStackDimensionVO(superStackVO.Dimensions, info.ReelCount);
                    if (superStackDimensionVO != null)
                    {
                        SpinRecord record = _high5SpinResult.GetCurrentHigh5SpinRecord();
                        // The same flag selects both the clip and the prefab, so they always come
                        // from the same variant.
                        info.AudioClip = record.bonus ? superStackVO.AudioClipBonus : superStackVO.AudioClipBase;
                        info.Prefab = record.bonus ? superStackDimensionVO.PrefabBonus : superStackDimensionVO.PrefabBase;
                        return true;
                    }
                }

                info.ReelIndexStart += info.ReelCount;
            }

            info = null;
            return false;
        }

        /// <summary>
        /// Returns the first dimension whose ReelCount matches exactly, or null if none does.
        /// </summary>
        private static SuperStackDimensionVO GetSuperStackDimensionVO(SuperStackDimensionVO[] dimensionVos, int reelCount)
        {
            for (int i = 0; i < dimensionVos.Length; i++)
            {
                if (dimensionVos[i].ReelCount == reelCount)
                {
                    return dimensionVos[i];
                }
            }
            return null;
        }

        private static SuperStackVO GetSuperStackVO(SuperStackVO[] superStackVos, string symbolId)
        {
            for (int i = 0; i < superStackVos.Length; i++)
            {
                if (superStackVos[i].SymbolId == symbolId)
                {
                    return superStackVos[i];
                }
            }
            return null;
        }

        private static bool IsSameSymbolsOnReel(List<string> reel)
        {
            return IsReelFilledBySymbol(reel, reel[0]);
        }

        private static bool IsReelFilledBySymbol(List<string> reel, string symbolId)
        {
            for (int i = 0; i < reel.Count; i++)
            {
                if (reel[i] != symbolId)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null or empty id never matches, even against an empty cell.
        /// </summary>
        private static bool ContainsSymbolOnReel(List<string> reel, string symbolId)
        {
            if (!string.IsNullOrEmpty(symbolId))
            {
                for (int i = 0; i < reel.Count; i++)
                {
                    if (reel[i] == symbolId)
                        return true;
                }
            }

            return false;
        }
    }
}
