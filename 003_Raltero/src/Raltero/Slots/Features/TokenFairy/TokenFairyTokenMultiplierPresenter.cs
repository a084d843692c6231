/*
 * Relays the multiplier view's entry, exit and slam sequences as presenter events, and shows the
 * multiplier carried by TokenFairyAwardMultipierSignal. RegisterView stores the view and
 * subscribes to that signal, so the signal is handled only after a view has registered. Each
 * Execute method attaches a one-shot handler to the view event and then starts the sequence. That
 * handler unsubscribes itself and raises the matching presenter event with null sender and args.
 */
using System;
using Zenject;
using Raltero.Modules.Games.Features;

namespace Raltero.Slots.Features.TokenFairy {

    public class TokenFairyTokenMultiplierPresenter : ITokenFairyTokenMultiplierPresenter,IDisposable {   
        ITokenFairyTokenMultipierView _view;
        SignalBus _signalBus;

        int _multipier;
        long _totalWinAmount;


        [Inject]
        void Init(SignalBus signalBus){
            _signalBus = signalBus;
        }
        public void RegisterView(ITokenFairyTokenMultipierView view)
        {
            _view = view;
            // Dispose uses TryUnsubscribe, which does not throw when RegisterView never ran.
            _signalBus.Subscribe<TokenFairyAwardMultipierSignal>(TokenFairyMultiplierEventHandler);
        }
        
        public void TokenFairyMultiplierEventHandler(TokenFairyAwardMultipierSignal signal=null){
            // Stores the multiplier and the total win, then shows only the multiplier on the view.
            _multipier = signal.Multipier;
            _totalWinAmount = signal.TotalWin;
            _view.ShowAwardMultipier(_multipier);
        }
        public void ExecuteTokenFairyMultiplierEntrySequence(){
            _view.EntryViewSequenceComplete += OnEntrySequenceComplete;
            _view.ExecuteTokenFairyMultiplierEntrySequence();
        }
        void OnEntrySequenceComplete(object sender,EventArgs e){
            EntryPresenterSequenceComplete?.Invoke(null,null);
            _view.EntryViewSequenceComplete -= OnEntrySequenceComplete;
        }
        void OnExitCompleteSequence(object sender,EventArgs e){
            _view.ExitViewSequenceComplete -= OnExitCompleteSequence;
            ExitPresenterSequenceComplete?.Invoke(null,null);
        }

        public void ExecuteTokenFairyExitSequence(){
            _view.ExitViewSequenceComplete += OnExitCompleteSequence;
            _view.ExecuteTokenFairyExitSequence();
        }

        /// <summary>
        /// Two one-shot hooks: OnEnter is relayed when the slam begins, which
        /// UpdateMultiplierWinAmountTask uses to show the multiplied win, and Complete is relayed
        /// when the slam ends.
        /// </summary>
        public void ExecuteMultiplierSlamSequence(){
            _view.SlamViewSequenceComplete += OnCompleteSlamSequence;
            _view.SlamViewSequenceOnEnter += OnEnterSlamViewSequence;
            _view.ExecuteMultiplierSlamSequence();
            
            
        }
        void OnEnterSlamViewSequence(object sender,EventArgs e){
            _view.SlamViewSequenceOnEnter -= OnEnterSlamViewSequence;
            SlamPresenterSequenceOnEnter?.Invoke(null,null);
        }
        void OnCompleteSlamSequence(object sender,EventArgs e){
            _view.SlamViewSequenceComplete -= OnCompleteSlamSequence;
            SlamPresenterSequenceComplete?.Invoke(null,null);
        }
               
        /// <summary>
        /// Drops the view and the listeners of the exit, slam-complete and entry events.
        /// </summary>
        public void   Dispose(){
            _signalBus.TryUnsubscribe<TokenFairyAwardMultipierSignal>(TokenFairyMultiplierEventHandler);
            _view =null;
            ExitPresenterSequenceComplete =null;
            SlamPresenterSequenceComplete =null;
            EntryPresenterSequenceComplete =null;

        }

        public event EventHandler ExitPresenterSequenceComplete;
        public event EventHandler SlamPresenterSequenceComplete;
        public event EventHandler SlamPresenterSequenceOnEnter;
        public event EventHandler EntryPresenterSequenceComplete;
    }
}
