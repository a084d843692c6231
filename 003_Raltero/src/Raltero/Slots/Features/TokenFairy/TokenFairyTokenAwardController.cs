/*
 * Runs one token award round for each TokenFairyAwardTokenSignal. The handler builds a list of
 * TokenData, sometimes with one fake-out, and chains presenter callbacks: the end of the entry
 * animation shows the first token, the end of each token shows the next, and the last token leads
 * to the exit animation. After the exit, it removes the view's handler and raises
 * OnTokenAwardComplete. The list and index are reset and the bet is captured on each signal, so
 * rounds must not overlap.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Features.TokenFairy.Analytics;
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.Services.Providers;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy
{   
    public class TokenFairyTokenAwardController : IDisposable
    {   
        ITokenFairyTokenAwardPresenter _presenter;
        ITokenFairyAnalyticsService _analyticService;
        List<TokenData> _tokenDatalst;
        SignalBus _signalBus;
        Dictionary<string,List<int>> _fakeOutWeightage;
        Dictionary<WinType,WinRangeHolder> _winRangeMap;
        int currentlyShownTokenIndex;
        long _betValue;
        IBetModel _betModel;
        ITokenFairyConfigModel _configModel;
        IWinDataProvider _winData;
        public event Action OnTokenAwardComplete;
        public TokenFairyTokenAwardController(ITokenFairyTokenAwardPresenter presenter, SignalBus signalBus, IBetModel betModel, ITokenFairyConfigModel configModel, ITokenFairyAnalyticsService analyticService, IWinDataProvider winData)
        {
            _betModel = betModel;
            _presenter = presenter;
            _signalBus = signalBus;
            _configModel = configModel;
            _tokenDatalst = new List<TokenData>();
            _signalBus.Subscribe<TokenFairyAwardTokenSignal>(TokenFairyAwardEventHandler);
            _analyticService = analyticService;
            _winData = winData;
        }  

        public void TokenFairyAwardEventHandler(TokenFairyAwardTokenSignal signal){
            // Captured before PrepareData because GetWinType scales each win range by it.
            _betValue = _betModel.CurrentTotalBet;
            var winArray = signal.TokenAward;
            _tokenDatalst.Clear();
            currentlyShownTokenIndex = 0;
            PrepareData(winArray);
            _presenter.EnableTokenFairyTokenAwardView(OnEnableCallBack);
            // Runs after PrepareData, so analytics receives the array already reordered by its
            // swap pass.
            _analyticService.FireMysticalChestRandomAwardShown(_betValue, 0, winArray, _winData.TotalWin);
        }

        void OnEnableCallBack(){
            _presenter.ShowAward(_tokenDatalst[currentlyShownTokenIndex],OnCompleteCallback);
        }

        void OnCompleteCallback(){
            currentlyShownTokenIndex++;
            // Exactly one branch runs after the increment: either the next token is shown, or the
            // exit plays once the index passes the last token.
            if(currentlyShownTokenIndex < _tokenDatalst.Count){
               _presenter.ShowAward(_tokenDatalst[currentlyShownTokenIndex],OnCompleteCallback); 
            }
            if(currentlyShownTokenIndex >= _tokenDatalst.Count){
                _presenter.ShowExit(OnExitCallback);
            }
        }

        void OnExitCallback(){
            _presenter.ResetAnimator(); 
            OnTokenAwardComplete?.Invoke();
        }
        
        void PrepareData(long [] data){
            long tempValue = 0;
            // A single pass of adjacent swaps on the signal's own array moves the largest amount
            // to the end and leaves the rest only partly ordered; for example, [5,3,9,1] becomes
            // [3,5,1,9].
            for (int i=1; i <= data.Length-1; i++)
                {
                    if (data[i-1] > data[i])
                    {
                        tempValue = data[i];
                        data[i] = data[i-1];
                        data[i-1] = tempValue;
                    }
                }
            for(int i=0;i<data.Length;i++){               
                var tokenData = new TokenData();
                tokenData.winAmout = data[i];
                tokenData.winType = GetWinType(data[i]);
                _tokenDatalst.Add(tokenData);
            }
            // Integer Random.Range excludes its upper bound, so this draws 0 to Length-2. For
            // example, Length 3 draws 0 or 1, and a fake-out lands at index 1 either way, because
            // 0 is moved to 1 so the fake-out never comes first.
            var dataIndex = UnityEngine.Random.Range(0,data.Length-1);
            if(IsFakeOutNeedToAdd(data.Length,dataIndex)){
                if(dataIndex == 0){
                    dataIndex = 1;
                }
                var tokenData = new TokenData();
                tokenData.winAmout = 0; 
                tokenData.winType = WinType.eNone;
                tokenData.isFakeOut = true;
                _tokenDatalst.Insert(dataIndex,tokenData);
            }
        }   
        
        /// <summary>
        /// Returns the first entry, in enumeration order, whose bet-scaled range covers the amount.
        /// A max of int.MaxValue means no upper bound; otherwise the range runs from min*bet
        /// inclusive to max*bet exclusive, so bet 100 with range 5..10 matches 500 to 999. No match
        /// gives eNone.
        /// </summary>
        WinType GetWinType(long winAmout){
            _winRangeMap = _configModel.RewardsWinCategory();
            foreach(KeyValuePair<WinType,WinRangeHolder> entry in _winRangeMap){
                var holder = entry.Value;
                if((winAmout >= (holder.min * _betValue)) && (holder.max == int.MaxValue)){
                    return entry.Key;
                }
                else if((holder.min * _betValue)  <= winAmout && (holder.max * _betValue) > winAmout){
                    return entry.Key;
                }
            }
          return WinType.eNone;
        }

        bool IsFakeOutNeedToAdd(int dataArrayLength,int dataIndex){
            bool shouldFakeOutNeedToAdd = false;
            _fakeOutWeightage = _configModel.FakeOutWeightage();
            if(_fakeOutWeightage.TryGetValue(dataArrayLength.ToString(),out var weightageArray)){
                // The roll is 1 to 99, so a weight of 99 or more always adds the fake-out, and
                // array lengths with no key in the config map never get one.
                if(UnityEngine.Random.Range(1,100) <= weightageArray[dataIndex])
                {
                   shouldFakeOutNeedToAdd = true;
                }
            }
            return shouldFakeOutNeedToAdd;
        }
        
        public void Dispose(){
            _signalBus.Unsubscribe<TokenFairyAwardTokenSignal>(TokenFairyAwardEventHandler);
            _signalBus=null;
            _presenter = null;
            _tokenDatalst=null;
            _fakeOutWeightage=null;
            _winRangeMap=null;
            
        }
    }
}
