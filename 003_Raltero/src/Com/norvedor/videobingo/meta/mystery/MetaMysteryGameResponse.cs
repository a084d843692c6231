/*
 * Defines value objects passed through the mystery game's signals and dialogs: which dialog to
 * show for a level, which item was picked in which room, and the award shown by the level reward
 * dialog.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo.meta.mystery
{
    #region SIGNALS
    public class MetaGameDialogVO
    {
        public enum DialogType
        {
            Intro,
            Outro,
            Ftue,
            SelectionFeedBack,
            DialogShake
        }

        public int levelID { get; set; }
        public DialogType dialogType;

        public MetaGameDialogVO(int levelID, DialogType dialogType)
        {
            this.levelID = levelID;
            this.dialogType = dialogType;
        }
    }

    /// <summary>
    /// Built one second after an item is clicked in a room, to request the selection feedback
    /// dialog for that room and item.
    /// </summary>
    public class MetaGameItemSelectionFeedBackVO
    {
        public int roomID { get; set; }
        public int itemID { get; set; }

        public MetaGameItemSelectionFeedBackVO(int roomID, int itemID)
        {
            this.roomID = roomID;
            this.itemID = itemID;
        }
    }

    /// <summary>
    /// Read by the reward mediator when the dialog is shown; only LevelAward is put on screen.
    /// </summary>
    public class MetaMysteryRewardVO : DialogVO
    {
        public int LevelId { get; set; }
        public long LevelAward { get; set; }

        public MetaMysteryRewardVO(int levelId, long award)
        {
            LevelId = levelId;
            LevelAward = award;
        }
    }
    #endregion
}
