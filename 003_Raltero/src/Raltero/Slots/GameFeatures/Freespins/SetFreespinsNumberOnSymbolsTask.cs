/*
 * Sequence task that writes the awarded free spins count into text on the stopped visible tiles
 * that carry a given symbol ID. For each such tile, it collects every TextMeshPro under it,
 * inactive ones included, and sets the text of the first one whose object name exactly equals the
 * configured name. The symbol ID and text name are the task's two string parameters. The task
 * completes within the same call.
 */
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;
using TMPro;

namespace Raltero.Slots.GameFeatures.Freespins
{
    [SPKTask("SetFreespinsNumberOnSymbols", Description="Looks for any TextMeshPro component inside each of the symbols with" +
        "specified ID and specified component name and sets its text content to" +
        "the totoal amount of free spins won.")]
    [SPKParameter("Symbol ID", typeof(string), Index = 0)]
    [SPKParameter("Text component name", typeof(string), Index = 1)]
    public class SetFreespinsNumberOnSymbolsTask : AbstractTask
    {
        string symbolID;
        string textComponentName;
        IVisibleStoppedTilesModel visibleTilesModel;
        IFreeSpinsModel freeSpinsModel;

        public SetFreespinsNumberOnSymbolsTask(
            string symbolID,
            string textComponentName,
            IVisibleStoppedTilesModel visibleTilesModel,
            IFreeSpinsModel freeSpinsModel)
        {
            this.symbolID = symbolID;
            this.textComponentName = textComponentName;
            this.visibleTilesModel = visibleTilesModel;
            this.freeSpinsModel = freeSpinsModel;
        }

        public override void Execute()
        {
            // The count is formatted once and reused for every tile.
            var freeSpinsText = freeSpinsModel.FreeSpinsAwarded.ToString();
            var textList = new List<TextMeshPro>();
            var autoWinTileList = visibleTilesModel.GetTilesWithSymbolID(symbolID);

            for (int i = 0; i < autoWinTileList.Count; i++)
            {
                (autoWinTileList[i] as TileView).GetComponentsInChildren<TextMeshPro>(true, textList);

                for (int j = 0; j < textList.Count; j++)
                {
                    var textMesh = textList[j];
#pragma warning disable CS0618 // Type or member is obsolete
                    // The ordinal comparison is case-sensitive and culture-independent, so "Count"
                    // does not match "count".
                    if (textMesh.name.Equals(textComponentName, System.StringComparison.Ordinal))
#pragma warning restore CS0618 // Type or member is obsolete
                    {
                        textMesh.text = freeSpinsText;
                        // Only the first matching text object on each tile is set.
                        break;
                    }
                }

                // The list is emptied before the next tile, so one buffer serves all tiles.
                textList.Clear();
            }

            Complete();
        }
    }
}
