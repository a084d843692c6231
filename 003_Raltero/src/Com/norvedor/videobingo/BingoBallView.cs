using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class BingoBallType
    {
        public const string WILD_BALL = "wild";
        /// <summary>
        /// The same -1 as a number maps to the B letter, which is why wild balls skip the
        /// number-to-letter path.
        /// </summary>
        public const int WILD_BALL_ID = -1;
        public const string PRIZE_BALL = "prize";
        public const string BONUS_BALL = "bonus";
        public const string NORMAL_BALL = "normal";
    }

    public class BingoBallView : VBView
    {
        /* BingoBall layering
        * Image
        *  - Number
        *  - Letter
        */
        // UI components

        public Image bg;

        public Text number;

        public Text letter;


        // info
        public BingoNumber bingoNumber { get; set; }

        internal AssetManager assetManager;



        /* scene management function override */
        public override bool InitView()
        {
            // proceed with the rest of the implementation
            return base.InitView();
        }

     
        public void UpdateView(BingoNumber bingoNumber, string ballType, Sprite skin)
        {
            // save how we start
            this.bingoNumber = bingoNumber;

            // a wild ball shows no number and no letter
            if (ballType == BingoBallType.WILD_BALL)
            {
                UpdateView(skin, "", "");
                return;
            }

            // The letter is always recomputed from the number, not taken from bingoNumber.letter.
            UpdateView(skin, bingoNumber.number.ToString(), Utility.NumberToBingoLetter(bingoNumber.number).ToString());
        }

        /* convenient function to update the view */
        private void UpdateView(Sprite skin, string number, string letter)
        {
            // update the skin first
            bg.sprite = skin;
            this.number.text = number;
            this.letter.text = letter;
        }

        public override void Cleanup()
        {

            try
            {

                // Destroys the UI components, not their GameObjects.
                Destroy(bg);

                Destroy(number);

                Destroy(letter);

                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[[BingoBallView]: Cleanup: Error", e));
            }
        }
    }
}
