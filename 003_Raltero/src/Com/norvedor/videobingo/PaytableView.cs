/*
 * Holds the normal and bonus payout Text lists that PaytableMediator fills, and tags itself with
 * the wager-screen paytable UI id on init.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class PaytableView : VBSceneView
    {
        public List<Text> normalPatterns;
        public List<Text> bonusPatterns;

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.WAGER_SCREEN_PAYTABLE_PANEL;
            return true;
        }
    }
}
