/*
 * Declares the metagame's signal types; each subclass of the project's Signal fixes its payload
 * types, and the mediators inject them to talk to one another.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class ShowMetagameCollection1 : Signal { }

    /// <summary>
    /// Dispatch is redeclared only to name the two flags; ProgressionMapMediator's handler treats a
    /// true second value as the instant, non-animated path.
    /// </summary>
    public class ShowProgressionPanel : Signal<bool,bool> { public new void Dispatch(bool isShown, bool isAnimated) { base.Dispatch(isShown, isAnimated); } }

    public class ShowPuzzlePanel : Signal<bool, bool> { public new void Dispatch(bool isShown, bool isAnimated) { base.Dispatch(isShown, isAnimated); } }

    public class MapUpdate : Signal { }

    public class MapLocationClicked : Signal<int> { }

    public class PuzzleComplete : Signal { }

    public class PuzzlePieceResponsive : Signal<int,bool> { }

    public class SwapAnimComplete : Signal { }
    public class SwapPieces : Signal<int,int> { }

    public class ProgressionPanelResponsiveness : Signal<bool> { }
    public class PuzzlePanelResponsiveness : Signal<bool> { }

    public class PuzzlePanelClosed : Signal { }

    public class ShowTooltip : Signal<string,UnityEngine.Vector3> { }

    public class ShowPuzzleRewardPanel : Signal<PuzzleCompletePanelVO> { }
    public class PuzzleRewardPanelClosed : Signal { }

    public class MetagameInitialized : Signal { }
}
