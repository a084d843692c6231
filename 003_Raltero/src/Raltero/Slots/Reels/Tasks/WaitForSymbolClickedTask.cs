/*
 * Turns each visible stopped tile with a given symbol ID into a click target by adding a
 * BoxCollider2D and a UI Button, then waits for one click. AttachSymbol records the added
 * components and the click delegate so that ReleaseSymbol can undo them, and Complete is
 * overridden to release whatever is still attached. On a click, the other attached tiles may play
 * one animation and the clicked tile another. The task then completes either at once or when the
 * clicked tile's animation reports completion, and tiles removed while waiting are released one by
 * one.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Raltero.Slots.Reels.Tasks
{
    /// <summary>
    /// Makes all visible sybols with the specified ID clickable and waits until any of them is clicked.
    /// Optionally can trigger animation after the click and wait for its completion.
    /// </summary>
    [SPKTask("WaitForSymbolClickedTask", Description = "Makes all visible sybols with the specified ID " +
        "clickable and waits until any of them is clicked. Optionally can trigger animation after the click and " +
        "wait for its completion.")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Animation for not clicked symbols", typeof(string), Index = 1)]
    [SPKParameter("Animation for clicked symbol", typeof(string), Index = 2)]
    [SPKParameter("Wait for click animation", typeof(bool), Index = 3)]
    public class WaitForSymbolClickedTask : AbstractTask
    {
        private string symbolID;
        private string onNotClickAnimation;
        private string onClickAnimation;
        private bool waitForClickAnimation;

        private IVisibleStoppedTilesModel visibleSymbolsModel;
        /// <summary>
        /// Holds one entry per tile that still carries the added components; emptied by
        /// ReleaseAllSymbols and shrunk by SymbolRemovedHandler.
        /// </summary>
        private List<AttachSymbolData> attachedSymbolsData;

        public WaitForSymbolClickedTask(string symbolID, string onNotClickAnimation, string onClickAnimation,
            bool waitForClickAnimation, IVisibleStoppedTilesModel visibleSymbolsModel)
        {
            this.symbolID = symbolID;
            this.onNotClickAnimation = onNotClickAnimation;
            this.onClickAnimation = onClickAnimation;
            this.waitForClickAnimation = waitForClickAnimation;
            this.visibleSymbolsModel = visibleSymbolsModel;
            attachedSymbolsData = new List<AttachSymbolData>();
        }

        public override void Execute()
        {
            List<ITileView> visibleSymbols = visibleSymbolsModel.GetTilesWithSymbolID(symbolID);
            for (int i = 0; i < visibleSymbols.Count; i++)
            {
                // Components can only be added to a concrete TileView, so other ITileView
                // implementations are skipped and get no click target.
                var symbol = visibleSymbols[i] as Tiles.TileView;
                if (symbol != null)
                {
                    attachedSymbolsData.Add(AttachSymbol(symbol));
                }
            }
        }

        /// <summary>
        /// Releasing before base.Complete removes components and handlers whichever path ends the
        /// task; on the click path the list is already empty and this pass does nothing.
        /// </summary>
        protected override void Complete()
        {
            ReleaseAllSymbols();
            base.Complete();
        }

        private struct AttachSymbolData
        {
            public Tiles.TileView symbol;
            public Collider2D collider;
            public Button button;
            public UnityAction onClickHandler;
        }

        private AttachSymbolData AttachSymbol(Tiles.TileView symbol)
        {
            var symbolData = symbol.GetComponent<ReelSymbolInfo>();
            var collider = symbol.gameObject.AddComponent<BoxCollider2D>();
            // The collider takes the tile's reference width and height from ReelSymbolInfo, so a
            // tile without that component throws here.
            collider.size = new Vector2(symbolData.TileWidthReference, symbolData.TileHeightReference);

            var button = symbol.gameObject.AddComponent<Button>();
            // The lambda is stored so the same delegate instance can be passed to RemoveListener
            // later; a fresh lambda would not match.
            UnityAction onClickHandler = () => SymbolClickedHandler(symbol);
            button.onClick.AddListener(onClickHandler);

            // Lets a tile that is removed before any click be released on its own, without waiting
            // for the task to finish.
            symbol.OnRemove += SymbolRemovedHandler;

            return new AttachSymbolData
            {
                symbol = symbol,
                collider = collider,
                button = button,
                onClickHandler = onClickHandler
            };
        }

        private void ReleaseSymbol(AttachSymbolData symbol)
        {
            symbol.button.onClick.RemoveListener(symbol.onClickHandler);
            symbol.symbol.OnRemove -= SymbolRemovedHandler;

            // In play mode, or outside the editor, Destroy defers removal to the end of the frame;
            // in edit mode Unity does not allow Destroy, so DestroyImmediate is used.
            if (!Application.isEditor || Application.isPlaying)
            {
                UnityEngine.Object.Destroy(symbol.collider);
                UnityEngine.Object.Destroy(symbol.button);
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(symbol.collider);
                UnityEngine.Object.DestroyImmediate(symbol.button);
            }
        }

        private void ReleaseAllSymbols()
        {
            for (int i = 0; i < attachedSymbolsData.Count; i++)
            {
                AttachSymbolData symbolData = attachedSymbolsData[i];
                ReleaseSymbol(symbolData);
            }

            attachedSymbolsData.Clear();
        }

        private void SymbolRemovedHandler(ITileView symbol)
        {
            var symbolIndexInArray = attachedSymbolsData.FindIndex(x => x.symbol == symbol);

            // FindIndex returns -1 when the tile is not in the list; that case is logged rather
            // than indexed.
            if (symbolIndexInArray >= 0 && symbolIndexInArray < attachedSymbolsData.Count)
            {
                var symbolData = attachedSymbolsData[symbolIndexInArray];

                ReleaseSymbol(symbolData);
                attachedSymbolsData.RemoveAt(symbolIndexInArray);
            }
            else
            {
                UnityEngine.Debug.LogErrorFormat("[WaitForSymbolClickedTask] : Symbol '{0}' is not attached", symbol.SymbolId);
            }
        }

        private void SymbolClickedHandler(Tiles.TileView symbol)
        {
            // The not-clicked animation is played before ReleaseAllSymbols, because that call
            // empties the list this loop walks.
            if (!string.IsNullOrEmpty(onNotClickAnimation))
            {
                for (int i = 0; i < attachedSymbolsData.Count; i++)
                {
                    Tiles.TileView symbolView = attachedSymbolsData[i].symbol;
                    if (symbolView != symbol)
                    {
                        symbolView.TileAnimator.Animate(onNotClickAnimation);
                    }
                }
            }

            // Released right after the first click, so no second click is handled; the clicked
            // tile loses its components too.
            ReleaseAllSymbols();

            if (!string.IsNullOrEmpty(onClickAnimation))
            {
                if (waitForClickAnimation)
                {
                    // Subscribed before Animate so that a completion raised during that call is
                    // still caught.
                    symbol.TileAnimator.Completed += SymbolAnimationCompletedHandler;
                }

                symbol.TileAnimator.Animate(onClickAnimation);

                if (!waitForClickAnimation)
                {
                    Complete();
                }
            }
            else
            {
                Complete();
            }
        }

        private void SymbolAnimationCompletedHandler(ITileView symbol, string animation)
        {
            // Completed can fire for other animations on the same tile; only an ordinal match on
            // onClickAnimation unsubscribes and completes, so with "Win" configured a "win"
            // completion is ignored.
            if (onClickAnimation.Equals(animation, StringComparison.Ordinal))
            {
                symbol.TileAnimator.Completed -= SymbolAnimationCompletedHandler;
                Complete();
            }
        }
    }
}
