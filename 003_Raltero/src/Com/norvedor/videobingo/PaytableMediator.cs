/*
 * Fills the paytable's payout labels with the bet per card times each configured multiplier, once
 * on init and again whenever OnBetAmountChanged fires; Cleanup removes that listener.
 */
using Zenject;

namespace com.norvedor.videobingo
{

    public class PaytableMediator : VBSceneMediator
    {
        PaytableView _view;
        [Inject]
        public PaytableView view
        {
            get
            {
                return _view;
            }

            set
            {
                _view = value;
                base.view = _view;
            }
        }

       [Inject]
        public ConfigModel configModel{get;set;}

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public OnBetAmountChanged onBetAmountChanged { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            updatePayTable(gameModel.betPerCard);
            onBetAmountChanged.AddListener(updatePayTable);
        }

        public override void Cleanup()
        {
            onBetAmountChanged.RemoveListener(updatePayTable);
            base.Cleanup();
        }

        private void updatePayTable(long betAmount)
        {
            int j = 0;
            // j follows i until it reaches the last multiplier index and then stays there, so
            // extra labels reuse the last multiplier: with five labels and three multipliers the
            // indices are 0, 1, 2, 2, 2. The last normal label gets a "+" prefix, and every bonus
            // label below gets one too.
            for (int i = 0; i < view.normalPatterns.Count; i++)
            {
                if(j != configModel.normalPatternsMultiplier.Count - 1)
                {
                    j = i;
                }
                // Example: a bet of 100 with a multiplier of 5 gives a payout of 500 before
                // formatting.
                view.normalPatterns [i].text = Utility.FormatNumber((ulong)betAmount * (ulong)configModel.normalPatternsMultiplier[j]);
                if (i == view.normalPatterns.Count - 1)
                {
                    view.normalPatterns[i].text = "+" + view.normalPatterns[i].text;
                }
            }

            j = 0;
            for(int i = 0; i < view.bonusPatterns.Count; i++)
            {
                if(j != configModel.bonusPatternsMultiplier.Count - 1)
                {
                    j = i;
                }
                view.bonusPatterns[i].text = "+" + Utility.FormatNumber((ulong)betAmount * (ulong)configModel.bonusPatternsMultiplier[j]);
            }
        }
	}
}
