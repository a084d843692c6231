/*
 * Handles a tap on a card cell by checking the value stored at that cell against the called balls.
 * During wild ball selection, an uncalled value is offered as the wild ball choice. Otherwise a
 * called value daubs the cell, plays a sound for non-collectible cells and dispatches OnValidDaub,
 * while an uncalled value dispatches OnInvalidDaub. The command releases itself on every path.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class OnDaubCommand : VBCommand
    {

        [Inject]
        public DaubVO vo { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public WildBallSelectionSignal WildBallSelectionSignal { get; set; }

        [Inject]
        public OnValidDaub OnValidDaub { get; set; }

        [Inject]
        public OnInvalidDaub OnInvalidDaub { get; set; }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        public override void Execute()
        {
            // Holds the value listed for the cell in the card data, which is what calledBalls is
            // searched for.
            var cellId = cardsModel.GetCellsDataForCard(vo.cardId)[vo.cellId];

            if (gameModel.isWildBallActive)
            {
                if (!callerModel.calledBalls.Contains(cellId))
                {
                    WildBallSelectionSignal.Dispatch(cellId);
                }
            }
            else
            {
                // The freeDaubs debug setting skips both the called-ball check and the
                // already-daubed check; without it, tapping an already daubed cell does nothing
                // and sends no signal.
                if (ReferenceCache.instance.gameObjectRefs.GetDebugSettings().freeDaubs || callerModel.calledBalls.Contains(cellId))
                {
                    if(ReferenceCache.instance.gameObjectRefs.GetDebugSettings().freeDaubs || !cardsModel.IsCellDaubed(vo.cardId, vo.cellId))
                    {
                        if (!cardsModel.IsCollectibleCell(vo.cardId, vo.cellId))
                        {
                            commonGameObjectRefs.GetAudioController().PlaySound("DabGood", false);
                        }

                        cardsModel.Daub(vo.cardId, vo.cellId, vo.daubType);
                        VBLog.LeaveBreadcrumb($"ValidDaub: [{vo.cardId}:{vo.cellId}], daubType = {vo.daubType}");
                        OnValidDaub.Dispatch(vo);
                    }
                }
                else
                {
                    OnInvalidDaub.Dispatch(vo);
                }
            }
            Release();
        }

    }
}
