/*
 * Connects one race track row to the race signals. On a new level it builds as many cells as the
 * level's trackCol, and on level completion it clears them. Coin spawn and coin award signals
 * carry a row and column, and only the track whose rowId matches acts on them: it spawns the coin
 * prefab or shows the token award text with a sound. Cleanup removes all four listeners added in
 * OnInit.
 */
using System;
using Com.Rank.RALTERO.NetworkLog;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.race
{
    public class RaceTrackMediator : VBSceneMediator
    {
        private RaceTrackView _view;
        
        [Inject]
        public RaceTrackView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }
        
        [Inject] public ShowCoinAwardSignal showCoinAwardSignal { get; set; }
        [Inject] public MetaRaceAssetReferences raceAssets { get; set; }
        [Inject] public MetaRaceModel metaRaceModel { get; set; }
        [Inject] public OnLoadNewLevelSignal onLoadNewLevelSignal{ get; set; }
        [Inject] public RaceCoinSpawnSignal coinSpawnSignal{ get; set; }
        [Inject] public RaceLevelCompletionSignal levelCompletionSignal{ get; set; }
        
        [Inject] public VBAudioController vbAudioController { get; set; }


        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            onLoadNewLevelSignal.AddListener(OnLoadTrack);
            showCoinAwardSignal.AddListener(ShowTokenAward);
            coinSpawnSignal.AddListener(SpawnCoin);
            levelCompletionSignal.AddListener(OnLevelComplete);
        }

        public void OnLoadTrack()
        {
            view.SpawnTrackCell(metaRaceModel.currentLevelInfo.trackCol);
        }

        public void OnLevelComplete(bool levelcommplete, int id)
        {
            view.Reset();
        }

        /// <summary>
        /// col is 1-based: SpwanCoin puts the coin in cells[col - 1].
        /// </summary>
        public void SpawnCoin(int row, int col)
        {
            if (view.rowId == row)
            {
                view.SpwanCoin(raceAssets.GetPrefabByName("PfCoin"), col);
            }
        }

        /// <summary>
        /// As in SpawnCoin, col counts from 1, so col 3 places the award text on cells[2]. The text
        /// is the model's TOKEN award amount as a string.
        /// </summary>
        private void ShowTokenAward(int row, int col)
        {
            if (view.rowId == row)
            {
                GameObject awardTextObj = raceAssets.GetPrefabByName("PfTokenAward");

                view.ShowAwardText(awardTextObj, metaRaceModel.GetTokenAwardByType(E_META_TOKEN_AWARD_TYPE.TOKEN).ToString(),
                    view.cells[col - 1].transform);
                vbAudioController.PlaySound("SFX_Coin_Reward", false);
            }
        }

        /// <summary>
        /// Errors while removing listeners are logged, and the base cleanup runs in finally
        /// regardless.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                onLoadNewLevelSignal.RemoveListener(OnLoadTrack);
                showCoinAwardSignal.RemoveListener(ShowTokenAward);
                levelCompletionSignal.RemoveListener(OnLevelComplete);
                coinSpawnSignal.RemoveListener(SpawnCoin);
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[RaceTrackMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
