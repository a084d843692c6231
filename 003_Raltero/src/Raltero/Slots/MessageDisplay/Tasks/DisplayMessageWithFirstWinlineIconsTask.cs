using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.MessageDisplay.Tasks
{
    /// <summary>
    /// Same as DisplayMessage, but also shows the symbols of the first win line as icons.
    /// </summary>
    [SPKTask("DisplayMessageWithFirstWinlineIcons", Description="Will display a message to a MessageDisplayPresenter specified by id and will show the icons of the first winline")]
    [SPKParameter("Config", typeof(DisplayMessageVO))]
    public class DisplayMessageWithFirstWinlineIconsTask : BaseDisplayMessageTask
    {
        private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

        public DisplayMessageWithFirstWinlineIconsTask(IVisibleStoppedTilesModel visibleStoppedTilesModel,
            DisplayMessageVO displayMsgVo, 
            IMessageDisplayExecutor messageDisplayExecutor, 
            IFreeSpinsModel freeSpinsModel, 
            IWinDataProvider winDataProvider) : base(
            displayMsgVo, messageDisplayExecutor, freeSpinsModel, winDataProvider)
        {
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
        }

        protected override void DisplayMessage(string id, string message)
        {
            // Needs at least one win line, or indexing [0] throws. The icon order follows
            // WinCoordinates and is reversed by the view.
            List<string> iconsIds = _winDataProvider.GetWinLines()[0].WinCoordinates
                .Select(coord => _visibleStoppedTilesModel.GetTileForCoord(coord).SymbolId)
                .ToList();
            _messageDisplayExecutor.ShowWithIcons(message, id, iconsIds);
        }
    }
}
