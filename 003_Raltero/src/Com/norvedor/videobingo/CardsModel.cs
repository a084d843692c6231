/*
 * Holds per-card bingo state built from card value objects: each card's cell numbers and
 * collectible extra data, parallel lists for daubs, daub types and called numbers, and fixed
 * five-entry bingo count and collected tile lists. Every LoadData overload funnels into
 * InitFromVO, which clears and rebuilds all cards, so a LoadData call must come before the
 * index-based getters and mutators. Daub and AddCalledNumber write into the same lists that most
 * getters return, so a caller holding one of those lists sees later changes. Cards are addressed
 * by their position in _cards, which matches load order.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norvedor.videobingo
{
    public class CardsModel : VBModel
    {
        #region Model Card Data
        /// <summary>
        /// ValidateMetaData requires this cell to hold -1 in cellsData and 0 in cellsExtraData, and
        /// UpdateDataForPuzzles never picks it for a collectible.
        /// </summary>
        public int metaDaubIndex => 12;
        private List<CardModel> _cards = new List<CardModel>();
        /// <summary>
        /// Ordering by index lets _cards.Sort keep the cards in the order they were loaded.
        /// </summary>
        private class CardModel : System.IComparable<CardModel>
        {
            public int index { get; set; }
            public int row { get; set; }
            public int col { get; set; }
            /// <summary>
            /// daubData, daubDataType and calledNumberData are sized to match this list, so the
            /// same cell index works across all four.
            /// </summary>
            public List<int> cellsData { get; set; }
            public List<int> cellsExtraData { get; set; }
            public List<int> daubData { get; set; }
            public List<int> daubDataType { get; set; }
            public List<int> calledNumberData { get; set; }
            public List<int> bingoCounts { get; set; }
            public List<int> collectedTiles { get; set; }

            public int CompareTo(CardModel other)
            {
                return index.CompareTo(other.index);
            }

            public void PrintDaubData()
            {
                // Prints five entries per line, taking every fifth element, so it assumes at least
                // 25 entries.
                for (int i = 0; i < 5; ++i)
                    Debug.Log(daubData[i] + " " + daubData[i+5] + " " + daubData[i+10] + " " + daubData[i+15] + " " + daubData[i+20]);
            }

            public void PrintExtraDaubData()
            {
                for (int i = 0; i < 5; ++i)
                    VBLog.LeaveBreadcrumb(cellsExtraData[i] + " " + cellsExtraData[i+5] + " " + cellsExtraData[i+10] + " "
                        + cellsExtraData[i+15] + " " + cellsExtraData[i+20]);
            }

            /// <summary>
            /// Returns a copy, so changes to the result don't reach bingoCounts, unlike
            /// GetBingoCountDataForCard, which returns the list itself.
            /// </summary>
            public List<int> GetBingoCount()
            {
                var temp = new List<int>();
                for (int i = 0; i < bingoCounts.Count; ++i)
                {
                    temp.Add(bingoCounts[i]);
                }
                return temp;
            }
        }
        #endregion

        public int numCards => _cards.Count;

        public void LoadData(string data)
        {
            var cVO = JsonConvert.DeserializeObject<CardsVO>(data);
            InitFromVO(cVO);

        }

        public void LoadData(JObject jObject)
        {
            // The JObject is turned back into text and deserialized, so it goes through the same
            // CardsVO mapping as the string overload.
            var cVO = JsonConvert.DeserializeObject<CardsVO>(jObject.ToString());
            InitFromVO(cVO);
        }

        /// <summary>
        /// Wraps an already built list in a CardsVO without any JSON step.
        /// </summary>
        public void LoadData(List<CardVO> vo)
        {
            var cVO = new CardsVO();
            cVO.cardsdata = vo;
            InitFromVO(cVO);
        }

        public override void Reset()
        {
            base.Reset();
            _cards.Clear();
        }

        /// <summary>
        /// Returns false at the first card that breaks the rule for the cell at metaDaubIndex; with
        /// no cards loaded it returns true.
        /// </summary>
        public bool ValidateMetaData()
        {
            foreach(CardModel card in _cards)
            {
                if (card.cellsData[metaDaubIndex] != -1)
                    return false;
                if (card.cellsExtraData[metaDaubIndex] != 0)
                    return false;
            }
            return true;
        }

        private void InitFromVO(CardsVO vo)
        {
            // Clearing first makes a reload replace the cards rather than append to them.
            _cards.Clear();
            // Set cards data
            int index = 0;
            foreach (var card in vo.cardsdata)
            {
                CardModel cm = new CardModel();
                // Indexes are handed out in sequence, so the Sort below leaves the order unchanged
                // and the first VO becomes card 0.
                cm.index = index++;
                cm.cellsData = Utility.ToList(Utility.Transpose(card.GetCardDataAsInt()));
                // col is the count of the outer list of card.card and row the count of its first
                // inner list, so card.card needs at least one entry or the [0] access throws.
                cm.col = card.card.Count;
                cm.row = card.card[0].Count;
                cm.cellsExtraData = Utility.ToList(Utility.Transpose(card.collectibles));
                // new int[n] gives n zeros, so every cell starts undaubed, with type 0 and no
                // called number.
                cm.daubData = new List<int>(new int[cm.cellsData.Count]);
                cm.daubDataType = new List<int>(new int[cm.cellsData.Count]);
                cm.calledNumberData = new List<int>(new int[cm.cellsData.Count]);
                // These two lists always have five entries, whatever the grid size.
                cm.bingoCounts = new List<int>() { 0, 0, 0, 0, 0 };
                cm.collectedTiles = new List<int>() { -1, -1, -1, -1, -1};
                _cards.Add(cm);
            }
            _cards.Sort();
        }

        public void UpdateDataForPuzzles()
        {
            foreach (CardModel card in _cards)
            {
                // Unity's integer Random.Range excludes its upper bound, so index is 0–11 and
                // index2 is 13–24. Cell 12 is never chosen, and exactly two cells per card get 1,
                // one in each half. For example, index 4 and index2 20 set cells 4 and 20 to 1 and
                // the other 23 to 0.
                int index = Random.Range(0, 12);
                int index2 = Random.Range(13, 25);
                // Writes all 25 positions, so cellsExtraData must hold at least 25 entries.
                for (int i = 0; i < 25; ++i)
                {
                    int value = 0;
                    if (i == index || i == index2)
                    {
                        value = 1;
                    }
                    card.cellsExtraData[i] = value;
                }
            }
        }

        /// <summary>
        /// Zeroes every collectible marker, so IsCollectibleCell returns false for all 25 cells.
        /// </summary>
        public void UpdateEmptyPuzzleData()
        {
            foreach (CardModel card in _cards)
            {
                for (int i = 0; i < 25; ++i)
                {
                    card.cellsExtraData[i] = 0;
                }
            }
        }

        // Get the string representation of the daubed cells for a card
        private List<string> GetDaubResultForCard(int index)
        {
            // Only cells whose daub flag is exactly 1 are included, in cell order, as the cell's
            // number in text.
            List<int> cellData = GetCellsDataForCard(index);
            List<int> daubData = GetDaubDataForCard(index);
            List<string> daubResult = new List<string>();
            for (int i = 0; i < cellData.Count; ++i)
            {
                if (daubData[i] == 1)
                {
                    daubResult.Add(cellData[i].ToString());
                }
            }
            return daubResult;
        }

        /// <summary>
        /// numCards here is the parameter, which hides the property of the same name; a value above
        /// the loaded card count makes _cards[i] throw ArgumentOutOfRangeException.
        /// </summary>
        public List<List<string>> GetDaubResultForCards(int numCards)
        {
            List<List<string>> daubResult = new List<List<string>>();
            for (int i = 0; i < numCards; ++i)
            {
                daubResult.Add(GetDaubResultForCard(i));
            }
            return daubResult;
        }

        public List<List<int>> GetBingoCountsForCards(int numCards)
        {
            List<List<int>> bingoCounts = new List<List<int>>();
            for (int i = 0; i < numCards; ++i)
            {
                CardModel card = _cards[i];
                bingoCounts.Add(card.GetBingoCount());
            }
            return bingoCounts;
        }

        public List<List<int>> GetDaubDataForCardAsNestedList(int index)
        {
            CardModel card = _cards[index];
            // Reshapes the flat daub list using this card's own row and col counts.
            return Utility.ToNestedList(card.daubData, card.row, card.col);
        }

        public List<int> GetDaubDataForCard(int index)
        {
            // Returns the card's own list, not a copy.
            return _cards[index].daubData;
        }

        public List<int> GetDaubDataTypeForCard(int index)
        {
            return _cards[index].daubDataType;
        }

        public List<int> GetCellsDataForCard(int index)
        {
            return _cards[index].cellsData;
        }

        public List<int> GetCellsExtraDataForCard(int index)
        {
            return _cards[index].cellsExtraData;
        }

        /// <summary>
        /// Marks the cell daubed and stores the type as its integer value; a second call on the
        /// same cell overwrites the stored type.
        /// </summary>
        public void Daub(int cardIndex, int cellIndex, ENUM_DAUB_TYPE daubType)
        {
            _cards[cardIndex].daubData[cellIndex] = 1;
            _cards[cardIndex].daubDataType[cellIndex] = (int)daubType;
        }
        public void AddCalledNumber(int cardIndex, int cellIndex)
        {
            _cards[cardIndex].calledNumberData[cellIndex] = 1;
        }

        public List<int> GetCalledNumberDataForCard(int index)
        {
            return _cards[index].calledNumberData;
        }

        public List<int> GetBingoCountDataForCard(int index)
        {
            return _cards[index].bingoCounts;
        }

        public List<int> GetCollectedTilesForCard(int index)
        {
            return _cards[index].collectedTiles;
        }

        public bool IsCellDaubed(int cardIndex, int cellIndex)
        {
            // Only the value 1 counts as daubed, matching what Daub writes.
            return GetDaubDataForCard(cardIndex)[cellIndex] == 1;
        }

        public bool IsCollectibleCell(int cardIndex, int cellIndex)
        {
            // Any nonzero extra value counts as collectible, and GetCollectibleCellId returns that
            // same value as the id.
            var extraData = GetCellsExtraDataForCard(cardIndex)[cellIndex];
            return extraData != 0;
        }

        public int GetCollectibleCellId(int cardIndex, int cellIndex)
        {
            var extraData = GetCellsExtraDataForCard(cardIndex)[cellIndex];
            return extraData;
        }
    }
}
