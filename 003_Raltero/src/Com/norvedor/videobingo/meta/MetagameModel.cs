/*
 * Holds the player's metagame progress: identity and version strings, the current level, milestone
 * data and a list of milestone popup entries. Milestones are looked up by level id through the
 * popup list. The reset and collectible-count methods are overridable hooks. Their base versions
 * do nothing or return zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.norvedor.videobingo.meta
{
    public class MileStonePopupInfo
    {
        public int levelId;
        public bool isIntroPopup;

        public MileStonePopupInfo(int levelId, bool isIntroPopup)
        {
            this.levelId = levelId;
            this.isIntroPopup = isIntroPopup;
        }
    }
    public class MetagameModel : IMetaGameModel
    {
        public MetagameModel()
        {
            // Created empty so the lookups below work before any milestones are added. An empty
            // list gives false and -1, not an exception.
            mileStones = new List<MileStonePopupInfo>();
        }

        public string type { get; set; }
        public string id {get; set;}
        public string gameVersion {get; set;}
        public int currentLevel {get; set;}
        public List<VBMilestoneDataVO> mileStoneData { get; set; }     

        public List<MileStonePopupInfo> mileStones {get; set;}

        public bool isMetaGameComplete { get; set; }
        public int ftueId { get; set; }

        public bool isAMileStone(int levelId)
        {
            return mileStones.Exists(x => x.levelId == levelId);
        }

        public int GetMilestoneIndex(int levelId)
        {
            // Returns the first entry whose levelId matches, or -1 if none does. If a level id
            // appears twice, only the first entry counts.
            return mileStones.FindIndex(x => x.levelId == levelId);
        }

        public bool IsIntroMileStone(int levelId)
        {
            var index = GetMilestoneIndex(levelId);
            // The -1 check keeps a missing level from indexing the list. A level that is not a
            // milestone is reported as not an intro.
            return index != -1 && mileStones[index].isIntroPopup;
        }

        public virtual void ResetOnNodeComplete()
        {

        }

        public virtual void ResetOnSave()
        {

        }

        public virtual int GetCollectiblesRequiredForLevel(int level)
        {
            return 0;
        }
    }
}
