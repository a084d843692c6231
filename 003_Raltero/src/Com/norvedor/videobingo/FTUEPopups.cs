/*
 * Dialog signals: show carries a dialog value object and the dialog itself, while hide carries
 * nothing.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Assertions;
using com.norvedor.videobingo.zenject;


namespace com.norvedor.videobingo
{
    public class ShowDialogSignal : Signal<IDialogVO, IDialog>
    {
    }

    public class HideDialogSignal : Signal
    {
    }
}
