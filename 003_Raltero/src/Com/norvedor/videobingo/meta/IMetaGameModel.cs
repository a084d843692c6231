/*
 * Holds a meta game's type, id, version, current level, milestone data and popups, and completion
 * flag. The milestone queries and the collectibles lookup take a level id, and two reset methods
 * clear state, one when a node completes and one on save.
 */
using com.norvedor.videobingo.zenject;
using Raltero.Balloon;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
    public interface IMetaGameModel
    {
        string type { get; set; }
        string id { get; set; }
        string gameVersion { get; set; }
        int currentLevel { get; set; }
        void ResetOnNodeComplete();
        void ResetOnSave();
        bool isAMileStone(int levelId);
        int GetMilestoneIndex(int levelId);
        bool IsIntroMileStone(int levelId);
        List<VBMilestoneDataVO> mileStoneData { get; set; }
        List<MileStonePopupInfo> mileStones { get; set; }
        bool isMetaGameComplete { get; set; }

        int GetCollectiblesRequiredForLevel(int level);
    }
}
