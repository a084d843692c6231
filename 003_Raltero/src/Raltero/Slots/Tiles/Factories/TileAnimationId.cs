/*
 * Holds the string names of the tile animator parameters and turns each name back into its
 * TileAnimation value. MechanimTileAnimator uses the strings directly as trigger names and checks
 * them against the animator's parameters. FlipBookTileAnimator goes the other way: it passes a
 * string through GetEnum to reach the enum its flipbook expects. Most names carry a Trigger
 * prefix. MYSTERY_STATE, MULTIPLIER, STACK_BOOL and HIDE_BOOL do not.
 */
using System;

namespace Raltero.Slots.Tiles.Factories
{
    public class TileAnimationId
    {
        /// <summary>
        /// These are static readonly fields, not const, so they cannot serve as switch case labels,
        /// and GetEnum therefore compares them one after another in an if/else chain.
        /// </summary>
        public static readonly string ATTENTION = "TriggerAttention";
        public static readonly string WIN = "TriggerWin";
        public static readonly string IDLE = "TriggerIdle";
        public static readonly string WIN_BONUS_INTRO = "TriggerWinBonusIntro";
        public static readonly string WIN_BONUS_OUTRO = "TrigerWinBonusOutro";
        public static readonly string STOP = "TriggerStop";
        public static readonly string POTENTIAL_WIN = "TriggerPotentialWin";
        public static readonly string DIM = "TriggerDim";
        public static readonly string STOP_DIM = "TriggerStopDim";
        public static readonly string INSTANT_STOP_DIM = "TriggerInstantStopDim";
        public static readonly string INSTANT_DIM = "TriggerInstantDim";
        public static readonly string HIDE = "TriggerHide";
        public static readonly string SHOW = "TriggerShow";
        public static readonly string MYSTERY_STATE = "MysteryState";
        public static readonly string MULTIPLIER = "Multiplier";
        public static readonly string STACK_BOOL = "StackBool";
        public static readonly string HIDE_BOOL = "HideBool";
        public static readonly string WIN_CONTINUE = "TriggerWinContinue";

        /// <summary>
        /// Tests the id against each constant in order with string ==, which is ordinal and
        /// case-sensitive, and the first match wins. For example, "TriggerWin" returns
        /// TileAnimation.WIN, while "triggerwin" or "Win" matches nothing and throws.
        /// </summary>
        public static TileAnimation GetEnum(string id)
        {
            if(id == ATTENTION)
            {
                return TileAnimation.ATTENTION;
            }
            else if(id == WIN)
            {
                return TileAnimation.WIN;
            }
            else if(id == IDLE)
            {
                return TileAnimation.IDLE;
            }
            else if(id == WIN_BONUS_INTRO)
            {
                return TileAnimation.WIN_BONUS_INTRO;
            }
            else if(id == WIN_BONUS_OUTRO)
            {
                return TileAnimation.WIN_BONUS_OUTRO;
            }
            else if(id == STOP)
            {
                return TileAnimation.STOP;
            }
            else if(id == POTENTIAL_WIN)
            {
                return TileAnimation.POTENTIAL_WIN;
            }
            else if(id == DIM)
            {
                return TileAnimation.DIM;
            }
            else if(id == STOP_DIM)
            {
                return TileAnimation.STOP_DIM;
            }
            else if(id == INSTANT_STOP_DIM)
            {
                return TileAnimation.INSTANT_STOP_DIM;
            }
            else if(id == INSTANT_DIM)
            {
                return TileAnimation.INSTANT_DIM;
            }
            else if(id == HIDE)
            {
                return TileAnimation.HIDE;
            }
            else if(id == SHOW)
            {
                return TileAnimation.SHOW;
            }
            else if(id == MYSTERY_STATE)
            {
                return TileAnimation.MYSTERY_STATE;
            }
            else if(id == MULTIPLIER)
            {
                return TileAnimation.MULTIPLIER;
            }
            else if(id == STACK_BOOL)
            {
                return TileAnimation.STACK_BOOL;
            }
            else if(id == HIDE_BOOL)
            {
                return TileAnimation.HIDE_BOOL;
            }
            else if(id == WIN_CONTINUE)
            {
                return TileAnimation.WIN_CONTINUE;
            }
            else
            {
                // Any string that matches no constant ends here as a plain System.Exception, null
                // included. FlipBookTileAnimator.Animate(string) does not catch it, so it reaches
                // whoever asked for the animation.
                throw new Exception("TileAnimation enum value for " + id + " not defined");
            }
        }
    }
}
