/*
 * Opens the dice board. After the base command and InitMetaGameSignal, it requests mini-game data
 * with a fresh session state and hands the reply to OnMiniGameCallback, where a null reply counts
 * as a failure.
 */
using System;
using com.norvedor.videobingo.meta;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Assertions;
using Zenject;
using Object = System.Object;
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.net.vo.spin;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class ShowMetaDiceBoardCommand : ShowMetaGameCommand
    {
        [Inject]
        public InitMetaGameSignal initMetaGameSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            
            initMetaGameSignal.Dispatch();

            MetaDiceBoardMiniGameRoot request = new MetaDiceBoardMiniGameRoot();
            request.rootObject = new MetaDiceBoardSessionState();

            // The TLC FTUE flag is set on the spin params only when it is active; otherwise it is
            // left at its default.
            if(playerModel.IsTLCFtueActive)
            {
                request.rootObject.GetMiniGameSpinParams<MetaDiceBoardMiniGameSpinParams>().SetTlcFTUEActive(playerModel.IsTLCFtueActive);
            }
            
            GetMiniGameData<MetaDiceBoardMiniGameRoot,MetaDiceBoardSpinResultVO,MetaDiceBoardMiniGameSpinParams>(request, OnCallback);
            
        }
        
        protected void OnCallback(MetaDiceBoardSpinResultVO result)
        {
            if(result!=null)
                Debug.LogError("ShowMetaDiceBoardCommand : \n" + JsonConvert.SerializeObject(result));
            else
                Debug.LogError("ShowMetaDiceBoardCommand : MiniGameMove Failed!!!");

            // A null result means the request failed, and the second argument tells the base
            // callback so.
            OnMiniGameCallback(result, result == null);
        }
        
       
        
    }
}
