/*
 * Signal types for the meta bingo daub flow; each generic argument is the payload, such as the
 * daub to play, the matched pattern ids or a count.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
	public class OnUpdateDaubbedData : Signal {}
    public class PlayMetaBingoAutoDaub : Signal<VBMetaBingoDaub> {}
    public class OnPlayAutoDaubCellComplete : Signal {}
    public class PlayMetaBingoAnimation : Signal<List<int>> {}
    public class MetaBingoResetCard : Signal {}
	public class UpdateMetaDaubCount : Signal<int> {}
}
