/*
 * Bet selection signals: a bet amount as a long on change and as an int on update, a reset to
 * default, and a card-selection change carrying an int.
 */
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class OnBetAmountChanged : Signal<long>
    {
    }

    public class OnBetAmountUpdate : Signal<int>
    {
    }

    public class ResetDefaultBetAmount : Signal
    {
    }

    public class OnCardsSelectionChanged : Signal<int>
    {
    }
}
