/*
 * Mediator for one caller board cell that only receives the injected cell view.
 */
using Zenject;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class CallerBoardCellMediator : VBSceneMediator
    {
        [Inject]
        CallerBoardCellView view;
    }
}
