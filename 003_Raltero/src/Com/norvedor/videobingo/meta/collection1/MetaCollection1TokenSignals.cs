/*
 * Declares two signals whose payload is a PuzzleStateVO.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta.collection1
{
    public class PuzzleInit : Signal<PuzzleStateVO> { }
    public class RestorePuzzleState : Signal<PuzzleStateVO> { }
}
