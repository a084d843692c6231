/*
 * Signal payload naming a card, a cell and a daub type; all three are read-only after
 * construction.
 */
namespace com.norvedor.videobingo {
    public class DaubVO : VBSignalVO {
        private int _cardId;
        public int cardId { get { return _cardId; } }

        private int _cellId;
        public int cellId { get { return _cellId; } }

        private ENUM_DAUB_TYPE _daubType;
        public ENUM_DAUB_TYPE daubType { get { return _daubType; } }

        /// <summary>
        /// daubType defaults to NORMAL; the subclasses here pass NORMAL explicitly.
        /// </summary>
        public DaubVO (int cardId, int cellId, ENUM_DAUB_TYPE daubType=ENUM_DAUB_TYPE.NORMAL) {
            _cardId = cardId;
            _cellId = cellId;
            _daubType = daubType;
        }
    }
}
