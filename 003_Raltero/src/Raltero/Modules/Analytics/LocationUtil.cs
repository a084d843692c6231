/*
 * Works out the current location identifier from the sublobby and game activation models.
 */
using Raltero.Modules.Games;
using Raltero.Modules.Sublobby;

namespace Raltero.Modules.Analytics
{
    public class LocationUtil
    {
        public const string DashboardLocationId = "lobby";
        /// <summary>
        /// Sublobby takes priority over game: if both flags are true, the sublobby id is returned.
        /// If neither is true, the result is "lobby".
        /// </summary>
        public string CurrentLocation
        {
            get
            {
                if (_sublobbyModel.IsInSublobby)
                {
                    return _sublobbyModel.SublobbyId;
                }
                else if (_gameModel.IsInGame)
                {
                    return _gameModel.GameId;
                }

                return DashboardLocationId;
            }
        }

        private readonly ISublobbyActivationModel _sublobbyModel;
        private readonly IGameActivationModel _gameModel;
        public LocationUtil(ISublobbyActivationModel sublobbyModel, IGameActivationModel gameModel)
        {
            _sublobbyModel = sublobbyModel;
            _gameModel = gameModel;
        }
    }
}
