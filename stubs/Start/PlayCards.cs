// Stand-in for the user playing the cards hall's games from the lobby: video poker, Deuces Wild and Outlaw video poker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Frame.Authentication;
using Frame.ScreenManagement;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Generic;
using Games.classic_video_poker.ScriptsOnly.Scripts.Cards.Poker;
using Raltero.Modules.Games;
using Raltero.Modules.Shop;
using Raltero.Modules.TopBar;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Start
{
    internal static class PlayCards
    {
        /// <summary>
        /// Plays each cards machine from the lobby: a bet set, a hand dealt, held and drawn, paid, back to the lobby; in
        /// Deuces Wild and Outlaw hands until one wins, then one double-or-nothing; in video poker a deal with a bet above
        /// the balance. True when each step did what it should.
        /// </summary>
        public static bool Run(AppStart app, string argument)
        {
            var userId = app.Resolve<IUserModel>().User.Id;
            long Balance() => app.Server.GetBalance(userId, "token");
            var ok = VideoPoker(app, Balance);
            ok &= HandsThenDouble(app, Balance, "deucesWild", 1, typeof(DeucesWild), typeof(DwPokerCardButton),
                c => (c.Rank == -1 ? "wild 2" : DW.CardNames[c.Rank]) + " of " + c.Suit);
            ok &= HandsThenDouble(app, Balance, "outlawPoker", 2, typeof(OutlawVideoPoker), typeof(OvpCardButton),
                c => $"{c.Rank} of {c.Suit}" + (c.Bonus > 0 ? $" (bonus {c.Bonus})" : ""));
            return ok;
        }

        private static T Field<T>(object target, string name)
            => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        /// <summary>Loads the game as the cards hall's machine click does (SublobbyPresenter.CheckIfIsGameAvailable).</summary>
        private static bool Load(AppStart app, string gameId, int index)
        {
            Console.WriteLine($"[play] loading {gameId}");
            app.Resolve<IGameActivationService>().LoadGame(gameId, "cards_sublobby", index);
            return app.RunUntil(() => app.State == "GAME", "GAME", 30);
        }

        /// <summary>The game's way out: the top bar's lobby button, LEAVE on its confirmation.</summary>
        private static bool Leave(AppStart app, Func<long> balance)
        {
            Console.WriteLine("[play] back to the lobby");
            Object.FindObjectOfType<TopBarLobbyButton>().OnBackButtonPressed();
            var ok = app.RunUntil(() => app.Press(typeof(MultiusePopUpView), "buttonNegative"), "the leave confirmation's LEAVE", 10);
            ok &= app.RunUntil(() => app.State == "DASHBOARD" || app.State == "SUBLOBBY", "the lobby", 30);
            Console.WriteLine($"[play] in the lobby ({app.State}): {ok}, balance {balance()}");
            return ok;
        }

        private static string Name(Card card) => $"{card.Rank} of {card.Suit}";

        /// <summary>The positions (0-4) of cards whose rank shows more than once, else the first card: what the player holds.</summary>
        private static int[] Holds<TCard, TRank>(IList<TCard> hand, Func<TCard, TRank> rank)
        {
            var pairs = Enumerable.Range(0, hand.Count).Where(i => hand.Count(c => Equals(rank(c), rank(hand[i]))) > 1).ToArray();
            return pairs.Length > 0 ? pairs : new[] { 0 };
        }

        private static bool VideoPoker(AppStart app, Func<long> balance)
        {
            if (!Load(app, "videoPoker", 0)) return false;
            if (!app.RunUntil(() => CardsStatesController.CurrentState == "BetPhase", "bet phase", 10)) return false;
            var poker = Object.FindObjectOfType<ClassicPoker>();
            var root = app.Resolve<IGameActivationModel>().GameInstance.transform;
            void Press(string button) => root.Find(button).SendMessage("OnPress", true); // what NGUI's camera sends a pressed button

            // The bet: two steps down from the one the game picked for the balance.
            long picked = poker.GetBet();
            Press("BetDown");
            Press("BetDown");
            long bet = poker.GetBet(), before = balance();
            Console.WriteLine($"[play] video poker: bet {picked} -> {bet}, balance {before}");

            Press("DealButton");
            if (!app.RunUntil(() => CardsStatesController.CurrentState == "HoldPhase", "hand dealt", 10)) return false;
            var dealt = Field<Card[]>(poker, "hand").ToArray();
            var holds = Holds(dealt, c => c.Rank);
            foreach (var i in holds) poker.SendMessage("ToggleCardHold", root.Find($"Card{i + 1}/Collider/Button").gameObject); // a card's button
            Console.WriteLine($"[play] dealt: {string.Join(", ", dealt.Select(Name))}; holding {string.Join(" ", holds.Select(i => i + 1))}");

            Press("DealButton");
            if (!app.RunUntil(() => CardsStatesController.CurrentState == "BetPhase" || CardsStatesController.CurrentState == "DONPopup", "hand drawn", 10)) return false;
            var drawn = Field<Card[]>(poker, "hand");
            var result = Field<PokerHand>(poker, "pokerHand").GetHandResult();
            long pays = ClassicPoker.GetPokerResultModifier(result) * bet;
            Console.WriteLine($"[play] drawn: {string.Join(", ", drawn.Select(Name))}: {result}, pays {pays}");
            var settled = app.RunUntil(() => balance() == before - bet + pays, "hand paid", 10);
            Console.WriteLine($"[play] balance {before} -> {balance()} (server), expected {before - bet + pays}");
            var ok = settled && drawn.Where((c, i) => holds.Contains(i)).All(c => dealt.Contains(c));

            // A deal with a bet above the balance: the game's own check fires its out-of-tokens event, which opens the shop.
            if (CardsStatesController.CurrentState == "DONPopup") Press("DONPopup/NoThanks");
            while (poker.GetBet() <= balance() && poker.IncreaseBet()) { }
            long outOfTokens = 0;
            app.Resolve<SignalBus>().Subscribe<OutOfTokensSignal>(s => outOfTokens = s.TotalBet);
            before = balance();
            Press("DealButton");
            var shop = app.RunUntil(() => Object.FindObjectOfType<ShopView>() != null, "the shop", 10);
            Console.WriteLine($"[play] deal with bet {poker.GetBet()} above the balance {before}: out-of-tokens event for {outOfTokens}, shop shown {shop}, state {CardsStatesController.CurrentState}, balance {balance()}");
            ok &= outOfTokens == poker.GetBet() && shop && balance() == before && CardsStatesController.CurrentState == "BetPhase";
            ok &= app.RunUntil(() => app.Press(typeof(ShopView), "CloseButton"), "the shop's close", 10);
            ok &= app.RunUntil(() => Object.FindObjectOfType<ShopView>() == null, "the shop closed", 10);
            return Leave(app, balance) && ok;
        }

        /// <summary>
        /// A tk2d video poker game (Deuces Wild, Outlaw): its bet one step down, hands until one wins (the player holds the
        /// cards whose rank repeats; Deuces Wild's deal holds its deuces itself), then one double-or-nothing picking card 2.
        /// </summary>
        private static bool HandsThenDouble(AppStart app, Func<long> balance, string gameId, int index, Type gameType, Type buttonType, Func<dynamic, string> name)
        {
            if (!Load(app, gameId, index)) return false;
            var root = app.Resolve<IGameActivationModel>().GameInstance.transform;
            var game = (MonoBehaviour)root.GetComponentInChildren(gameType);
            if (!app.RunUntil(() => Field<bool>(game, "fadeIntroComplete"), "cards faded in", 10)) return false;
            dynamic poker = Field<object>(game, "poker");
            bool Settled() => !Field<bool>(game, "disableCardSelection");
            void Touch(int card) // what the card's button sends when touched
            {
                dynamic button = root.Find($"Card{card}/Button").GetComponent(buttonType);
                ((GameObject)button.targetObject).SendMessage((string)button.messageName, root.Find($"Card{card}/Button").gameObject);
            }

            int picked = poker.GetBet();
            game.SendMessage("DecreaseBet"); // the bet minus button's message
            int bet = poker.GetBet(), win = 0;
            Console.WriteLine($"[play] {gameId}: bet {picked} -> {bet}");
            long before = 0;
            var ok = true;
            for (var hands = 1; win == 0 && hands <= 40 && ok; hands++)
            {
                before = balance();
                game.SendMessage("Deal");
                ok &= app.RunUntil(() => Field<bool>(game, "secondDeal") && Settled(), "hand dealt", 10);
                var dealt = ((IEnumerable<object>)poker.getHand().GetCards()).ToArray();
                foreach (var i in Holds(dealt, c => (object)((dynamic)c).Rank).Where(i => !((dynamic)dealt[i]).Hold)) Touch(i + 1);
                Console.WriteLine($"[play] hand {hands}: dealt {string.Join(", ", dealt.Select(c => name(c)))}; holding {string.Join(" ", Enumerable.Range(0, 5).Where(i => ((dynamic)dealt[i]).Hold).Select(i => i + 1))}");
                game.SendMessage("Deal");
                ok &= app.RunUntil(() => Field<bool>(game, "firstDeal") && Settled(), "hand drawn", 10);
                win = Field<int>(game, "currentHandWinning");
                var drawn = ((IEnumerable<object>)poker.getHand().GetCards()).ToArray();
                ok &= app.RunUntil(() => balance() == before - bet + win, "hand paid", 10);
                Console.WriteLine($"[play] drawn {string.Join(", ", drawn.Select(c => name(c)))}: {(string)poker.getHand().WinningMsg}, pays {win}; balance {before} -> {balance()} (server), expected {before - bet + win}");
            }
            if (win == 0) return false;

            // Double or nothing: the offer's Double It, the house card shown face up, the player picks card 2.
            dynamic messages = Field<object>(game, "messageUI");
            ok &= app.RunUntil(() => ((GameObject)messages.doubleIt).activeSelf, "double offered", 5);
            messages.DoubleIt();
            ok &= app.RunUntil(() => Field<object>(game, "doubleGame") is object d && ((dynamic)d).doubleCount == 1, "double dealt", 10);
            dynamic doubleGame = Field<object>(game, "doubleGame");
            Touch(2);
            var cards = doubleGame.getCards();
            long doubled = doubleGame.getWinningNum();
            ok &= app.RunUntil(() => balance() == before - bet + doubled, "double settled", 10);
            Console.WriteLine($"[play] double or nothing on {win}: house {name(cards[0])}, picked {name(cards[1])}: {doubled}; balance {before} -> {balance()} (server), expected {before - bet + doubled}");
            return Leave(app, balance) && ok;
        }
    }
}
