using System;
using System.Collections.Generic;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.WinLines
{
    /// <summary>
    /// Presents the spin's win lines one after another: each is requested from the view with its
    /// coordinates, the tile size and its win, and the next follows once the view reports the line
    /// completed. With no view listening a line counts as completed at once.
    /// </summary>
    public class WinLinesPM : IWinLinesPM
    {
        public event Action<Vector2[], Vector2, long> WinLineRequested;
        public event Action WinLinesAborted;

        private readonly IWinDataProvider winDataProvider;
        private readonly ITilesGridInfoModel tilesGridInfoModel;
        private readonly Queue<WinLineVO> pendingWinLines = new Queue<WinLineVO>();
        private Action completed;

        public WinLinesPM(IWinDataProvider winDataProvider, ITilesGridInfoModel tilesGridInfoModel)
        {
            this.winDataProvider = winDataProvider;
            this.tilesGridInfoModel = tilesGridInfoModel;
        }

        public void StartWinLinesDelegate(Action Completed)
        {
            completed = Completed;
            pendingWinLines.Clear();
            foreach (WinLineVO winLine in winDataProvider.GetWinLines())
            {
                pendingWinLines.Enqueue(winLine);
            }

            RequestNextWinLine();
        }

        public void NotifyWinLineCompleted()
        {
            RequestNextWinLine();
        }

        public void Abort()
        {
            pendingWinLines.Clear();
            completed = null;
            WinLinesAborted?.Invoke();
        }

        private void RequestNextWinLine()
        {
            while (pendingWinLines.Count > 0)
            {
                WinLineVO winLine = pendingWinLines.Dequeue();
                if (WinLineRequested != null)
                {
                    Vector2 tileInfo = new Vector2(tilesGridInfoModel.GetTileWidth(), tilesGridInfoModel.GetTileHeight());
                    WinLineRequested(winLine.WinCoordinates, tileInfo, winLine.WinValue);
                    return;
                }
            }

            // Cleared before the call, so a presentation started from the callback keeps its own.
            Action onCompleted = completed;
            completed = null;
            onCompleted?.Invoke();
        }
    }
}
